// Stand-in for NModbus (not served by any registry here): the members KaltgasTool calls.
namespace NModbus.IO
{
    /// <summary>
    /// The byte stream a master talks through.
    /// </summary>
    public interface IStreamResource
    {
        /// <summary>Drops whatever was received but not read yet.</summary>
        void DiscardInBuffer();

        /// <summary>Reads up to count bytes; throws the stream's TimeoutException when none come in time.</summary>
        int Read(byte[] buffer, int offset, int count);

        void Write(byte[] buffer, int offset, int count);
    }
}
