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

    /// <summary>CRC-32 as stored in ZIP headers (reflected polynomial 0xEDB88320, initial value
    /// and final XOR 0xFFFFFFFF).</summary>
    public static class Crc32
    {
        static readonly uint[] table = CreateTable();

        static uint[] CreateTable()
        {
            uint[] t = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[i] = c;
            }
            return t;
        }

        public static uint Compute(byte[] data)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
                crc = table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    /// <summary>Status texts passed to Debugg.</summary>
    public static class Messages
    {
        public static readonly string HLS_CreateVCardFile = StringResources.GetString(28272);
    }
}
