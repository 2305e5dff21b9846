using Bootstrap;

namespace PSTConverterWizard
{
    /// <summary>One record of the account index file read by CollectPstFiles.</summary>
    public class AccountEntry
    {
        public string Username { get; set; }
        public string AccountAddress { get; set; }
    }

    /// <summary>A PST folder added to the tree: its name and the full path of its parent.</summary>
    public class FolderInfoClass
    {
        public string FolderName { get; set; }
        public string Parent { get; set; }
    }

    /// <summary>A queued mail item.</summary>
    public class MessageRecord
    {
    }

    /// <summary>CRC-32 as stored in ZIP headers, computed by SharpZipLib.</summary>
    public static class Crc32
    {
        public static uint Compute(byte[] data)
        {
            ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
            crc.Update(data);
            return (uint)crc.Value;
        }
    }

    /// <summary>Status texts passed to SetInfoText.</summary>
    public static class Messages
    {
        public static readonly string HLS_CreateVCardFile = StringResources.GetString(28272);
    }
}
