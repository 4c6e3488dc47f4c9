-- The database that WCFTranscation's two services insert into (SQL Server)
CREATE DATABASE DemoDb;
GO
USE DemoDb;
GO
CREATE TABLE [User] ([name] NVARCHAR(50) NOT NULL);
GO
