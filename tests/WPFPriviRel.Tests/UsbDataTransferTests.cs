/*
 * Checks that UsbDataTransfer.USBToData returns the payload of a frame made by DataToUSB, and that
 * it returns an empty array when the checksum byte does not match or the frame does not start with
 * 0xff 0xff.
 */
using WPFPriviRel;
using Xunit;

namespace WPFPriviRel.Tests
{
    public class UsbDataTransferTests
    {
        [Fact]
        public void FrameMadeForUsbComesBackWhole()
        {
            byte[] data = { 4, 5, 0x4f, 0x4b };
            byte[] frame = UsbDataTransfer.DataToUSB(data);
            Assert.Equal(data, UsbDataTransfer.USBToData(frame));
        }

        [Fact]
        public void ChecksumInTheLastByteIsRead()
        {
            Assert.Equal(new byte[] { 2, 7 }, UsbDataTransfer.USBToData(new byte[] { 0xff, 0xff, 2, 7, 9 }));
        }

        [Fact]
        public void WrongChecksumOrNoHeaderGivesNothing()
        {
            Assert.Empty(UsbDataTransfer.USBToData(new byte[] { 0xff, 0xff, 2, 7, 8 }));
            // Here 0xff 0xff does not open the frame, so an empty result is expected.
            Assert.Empty(UsbDataTransfer.USBToData(new byte[] { 0, 0xff, 2, 7, 9, 0 }));
            Assert.Empty(UsbDataTransfer.USBToData(new byte[] { 0, 0, 0xff, 0xff }));
        }
    }
}
