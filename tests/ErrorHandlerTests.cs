/*
 * Checks the WCF error handler. An IOException passed to ProvideFault must produce a fault message
 * with a fixed reason text and an int detail. Any other exception must leave the caller's message
 * reference as it was, and HandleError must report the error as not handled.
 */
using System;
using System.IO;
using System.ServiceModel.Channels;
using MelviRo.Learn.WCF;
using Xunit;

namespace MelviRo.Learn.Tests {
    public class ErrorHandlerTests {
        [Fact]
        public void ProvideFaultTurnsAnIOExceptionIntoAFault() {
            Message fault = null;
            new ErrorHandler().ProvideFault(new IOException("disk"), MessageVersion.Soap12WSAddressing10, ref fault);
            Assert.True(fault.IsFault);
            // int.MaxValue sets no size limit, so CreateFault can read the whole fault from the
            // message.
            MessageFault messageFault = MessageFault.CreateFault(fault, int.MaxValue);
            Assert.Equal("IO Exception...", messageFault.Reason.GetMatchingTranslation().Text);
            Assert.Equal(123, messageFault.GetDetail<int>());
        }

        [Fact]
        public void OtherExceptionsKeepTheirFaultAndAreNotHandled() {
            Message given = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, "urn:fault");
            // Keeping the original reference lets Assert.Same detect whether ProvideFault replaced
            // it through the ref parameter.
            Message fault = given;
            ErrorHandler handler = new ErrorHandler();
            handler.ProvideFault(new InvalidOperationException(), MessageVersion.Soap12WSAddressing10, ref fault);
            Assert.Same(given, fault);
            Assert.False(handler.HandleError(new IOException("disk")));
        }
    }
}
