/*
 * Writes a folder tree to a stored (uncompressed) ZIP64 archive, building every header byte by
 * hand on one FileStream. A first pass writes, for each file or folder, a local header with a
 * ZIP64 extra field, followed by the raw file bytes. It records where each header began. A second
 * pass walks the same entry list in the same order and writes one central directory entry per
 * item, pointing back through those recorded offsets. The method ends the archive with a ZIP64 end
 * record, a ZIP64 locator and a classic end record whose fields all defer to the ZIP64 ones, with
 * every number written low byte first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Bootstrap;


namespace PSTConverterWizard
{
    public partial class MainWindow : Form
    {
		/// <summary>
		/// Packs every file and subfolder under directoryToZipPath into zipOutputPath, creating or
		/// overwriting it. Errors are swallowed: a failing entry is skipped by its loop, and any
		/// other failure ends the method without a message.
		/// </summary>
		private void ZipDirectory(string directoryToZipPath, string zipOutputPath)
        {
            try {
                // Holds one offset per local header, in entry order. The second pass reads it by
                // entryIndex, and the end records use its Count as the entry total.
                List<long> localHeaderOffsets = new List<long>();
                // The list is taken once and reused by both passes, so the central directory
                // follows the same order as the local headers.
                string[] entries = Directory.GetFileSystemEntries(directoryToZipPath, "*", SearchOption.AllDirectories);
                FileStream zipStream = File.Create(zipOutputPath);
                // Fixed start of every local header: the signature, version needed 45 (the ZIP64
                // level), flags with the UTF-8 name bit (0x0800) set, and method 0, meaning stored
                // without compression.
                byte[] localHeaderStart = new byte[] {
                    80,
                    75,
                    3,
                    4,
                    45,
                    0,
                    0,
                    8,
                    0,
                    0
                };
                for (int i = 0; i < entries.Length; i++)
                {
                    string entryPath = entries[i];
                    try
                    {
                        FileInfo entryInfo = new FileInfo(entryPath);
                        string entryName = string.Empty;
                        // Strips the folder path and the separator after it, so directoryToZipPath
                        // is expected without a trailing backslash. For example, folder C:\data
                        // and entry C:\data\a\b.txt give a\b.txt, which becomes a/b.txt below.
                        entryName = entryPath.Remove(0, directoryToZipPath.Length + 1);
                        entryName = entryName.Replace("\\", "/");
                        // An entry counts as a folder when its attributes hold
                        // FileAttributes.Directory. Such names get a trailing slash, as in
                        // a/, and no data.
                        if ((entryInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            entryName += "/";
                        }
                        // Taken before any byte of the header is written, so it is the header's
                        // own start; the central entry later points here.
                        long localHeaderOffset = zipStream.Position;
                        localHeaderOffsets.Add(localHeaderOffset);
                        zipStream.Write(localHeaderStart, 0, 10);
                        try
                        {
                            // The same four bytes go into the modification time and date fields of
                            // every entry; no file's own time is used.
                            byte[] timeStamp = new byte[] {
                                35,
                                62,
                                167,
                                76
                            };
                            zipStream.Write(timeStamp, 0, 4);
                        }
                        catch (Exception ex)
                        {
                            // Only a failed timestamp write is shown to the user; other errors in
                            // the entry stay silent.
                            MessageBox.Show(ex.Message);
                        }
                        // Stays 0 for folders, or when reading fails, and is then written as both
                        // sizes.
                        int fileSize = 0;
                        try
                        {
                            if ((entryInfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                            {
                                byte[] fileBytes = File.ReadAllBytes(entryPath);
                                // The CRC is written low byte first, so 0x12345678 goes out as 78
                                // 56 34 12.
                                uint crc = Crc32.Compute(fileBytes);
                                byte[] crcBytes = new byte[4];
                                crcBytes[3] = (byte)(crc >> 24 & 255u);
                                crcBytes[2] = (byte)(crc >> 16 & 255u);
                                crcBytes[1] = (byte)(crc >> 8 & 255u);
                                crcBytes[0] = (byte)(crc & 255u);
                                zipStream.Write(crcBytes, 0, 4);
                                fileSize = fileBytes.Length;
                            }
                            else
                            {
                                // Folders get a zero CRC, which is the CRC-32 of empty data.
                                byte[] emptyCrc = new byte[4];
                                zipStream.Write(emptyCrc, 0, 4);
                            }
                        }
                        catch
                        {
                            // A file that cannot be read gets the zero CRC of empty data, as a folder does,
                            // so the fields after it keep their places.
                            byte[] emptyCrc = new byte[4];
                            zipStream.Write(emptyCrc, 0, 4);
                        }
                        // All-ones compressed and uncompressed sizes tell readers to take both
                        // sizes from the ZIP64 extra field written after the name.
                        byte[] placeholderSizes = new byte[] {
                            255,
                            255,
                            255,
                            255,
                            255,
                            255,
                            255,
                            255
                        };
                        zipStream.Write(placeholderSizes, 0, 8);
                        // The name length is the UTF-8 byte count, written as two bytes with the
                        // low byte first; a/b.txt gives 7, 0.
                        short nameLength = (short)Encoding.UTF8.GetByteCount(entryName);
                        byte nameLengthLow = (byte)nameLength;
                        zipStream.WriteByte(nameLengthLow);
                        byte nameLengthHigh = (byte)(nameLength >> 8);
                        zipStream.WriteByte(nameLengthHigh);
                        byte[] extraLengthField = new byte[2];
                        // An extra field length of 20 is the 4-byte ZIP64 field header plus 16
                        // bytes for the two 8-byte sizes.
                        extraLengthField[0] = 20;
                        zipStream.Write(extraLengthField, 0, 2);
                        byte[] nameBytes = Encoding.UTF8.GetBytes(entryName);
                        zipStream.Write(nameBytes, 0, nameBytes.Length);
                        byte[] zip64HeaderField = new byte[4];
                        // ZIP64 extra field header, with id 1 and data size 16.
                        zip64HeaderField[0] = 1;
                        zip64HeaderField[2] = 16;
                        zipStream.Write(zip64HeaderField, 0, 4);
                        byte[] sizeField = new byte[4];
                        // The 4 size bytes followed by 4 zero bytes form an 8-byte little-endian
                        // value, so 300 gives 44 1 0 0 0 0 0 0. It is written once as the
                        // uncompressed size and once as the compressed size, which are equal
                        // because nothing is compressed.
                        sizeField[3] = (byte)(fileSize >> 24 & 255);
                        sizeField[2] = (byte)(fileSize >> 16 & 255);
                        sizeField[1] = (byte)(fileSize >> 8 & 255);
                        sizeField[0] = (byte)(fileSize & 255);
                        zipStream.Write(sizeField, 0, 4);
                        byte[] zeroField = new byte[4];
                        zipStream.Write(zeroField, 0, 4);
                        zipStream.Write(sizeField, 0, 4);
                        zipStream.Write(zeroField, 0, 4);
                        // The file is read again and its bytes are copied unchanged right after
                        // the header. A local entry takes 30 fixed bytes plus the name, 20 extra
                        // bytes and the data, so a 100-byte file named a.txt moves the next offset
                        // on by 155.
                        if ((entryInfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                        {
                            byte[] fileBytes = File.ReadAllBytes(entryPath);
                            zipStream.Write(fileBytes, 0, fileBytes.Length);
                        }
                    }
                    catch
                    {
                    }
                }
                // Everything from here to centralDirectoryEnd is the central directory; its size
                // and start go into the ZIP64 end record.
                long centralDirectoryStart = zipStream.Position;
                // Fixed start of each central entry: the signature, version made by 45, version
                // needed 10, and the same UTF-8 flag and stored method as the local header.
                byte[] centralHeaderStart = new byte[] {
                    80,
                    75,
                    1,
                    2,
                    45,
                    0,
                    10,
                    0,
                    0,
                    8,
                    0,
                    0
                };
                // Advances only after an entry is fully written, and selects that entry's local
                // header offset from the first pass.
                int entryIndex = 0;
                for (int i = 0; i < entries.Length; i++)
                {
                    string entryPath = entries[i];
                    try
                    {
                        FileInfo entryInfo = new FileInfo(entryPath);
                        string entryName = string.Empty;
                        entryName = entryPath.Remove(0, directoryToZipPath.Length + 1);
                        entryName = entryName.Replace("\\", "/");
                        if ((entryInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            entryName += "/";
                        }
                        // The CRC, sizes and name written here repeat those of the local header,
                        // so the file is read again to get them.
                        zipStream.Write(centralHeaderStart, 0, 12);
                        try
                        {
                            byte[] timeStamp = new byte[] {
                                35,
                                62,
                                167,
                                76
                            };
                            zipStream.Write(timeStamp, 0, 4);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                        int fileSize = 0;
                        try
                        {
                            if ((entryInfo.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                            {
                                byte[] fileBytes = File.ReadAllBytes(entryPath);
                                uint crc = Crc32.Compute(fileBytes);
                                byte[] crcBytes = new byte[4];
                                crcBytes[3] = (byte)(crc >> 24 & 255u);
                                crcBytes[2] = (byte)(crc >> 16 & 255u);
                                crcBytes[1] = (byte)(crc >> 8 & 255u);
                                crcBytes[0] = (byte)(crc & 255u);
                                zipStream.Write(crcBytes, 0, 4);
                                fileSize = fileBytes.Length;
                            }
                            else
                            {
                                byte[] emptyCrc = new byte[4];
                                zipStream.Write(emptyCrc, 0, 4);
                            }
                        }
                        catch
                        {
                            byte[] emptyCrc = new byte[4];
                            zipStream.Write(emptyCrc, 0, 4);
                        }
                        byte[] placeholderSizes = new byte[] {
                            255,
                            255,
                            255,
                            255,
                            255,
                            255,
                            255,
                            255
                        };
                        zipStream.Write(placeholderSizes, 0, 8);
                        short nameLength = (short)Encoding.UTF8.GetByteCount(entryName);
                        byte nameLengthLow = (byte)nameLength;
                        zipStream.WriteByte(nameLengthLow);
                        byte nameLengthHigh = (byte)(nameLength >> 8);
                        zipStream.WriteByte(nameLengthHigh);
                        byte[] extraLengthField = new byte[2];
                        // 28 is the 4-byte field header plus 24 bytes for the uncompressed size,
                        // the compressed size and the local header offset, 8 bytes each.
                        extraLengthField[0] = 28;
                        zipStream.Write(extraLengthField, 0, 2);
                        // Comment length, disk number, internal attributes and the low half of the
                        // external attributes, all zero.
                        byte[] commentDiskAttrField = new byte[8];
                        zipStream.Write(commentDiskAttrField, 0, 8);
                        // The first two bytes finish the external attributes with one fixed value
                        // for every entry. The four 255 bytes mark the 32-bit local header offset
                        // as held in the ZIP64 field.
                        byte[] attributesAndOffset = new byte[] {
                            237,
                            65,
                            255,
                            255,
                            255,
                            255
                        };
                        zipStream.Write(attributesAndOffset, 0, 6);
                        byte[] nameBytes = Encoding.UTF8.GetBytes(entryName);
                        zipStream.Write(nameBytes, 0, nameBytes.Length);
                        byte[] zip64HeaderField = new byte[4];
                        zip64HeaderField[0] = 1;
                        // The data size is 24 here, against 16 in the local header, because the
                        // offset is added.
                        zip64HeaderField[2] = 24;
                        zipStream.Write(zip64HeaderField, 0, 4);
                        byte[] sizeField = new byte[4];
                        sizeField[3] = (byte)(fileSize >> 24 & 255);
                        sizeField[2] = (byte)(fileSize >> 16 & 255);
                        sizeField[1] = (byte)(fileSize >> 8 & 255);
                        sizeField[0] = (byte)(fileSize & 255);
                        zipStream.Write(sizeField, 0, 4);
                        byte[] zeroField = new byte[4];
                        zipStream.Write(zeroField, 0, 4);
                        zipStream.Write(sizeField, 0, 4);
                        zipStream.Write(zeroField, 0, 4);
                        byte[] offsetBytes = new byte[8];
                        // The entry's local header offset is split into 8 bytes, low byte first;
                        // 155 gives 155 0 0 0 0 0 0 0.
                        offsetBytes[7] = (byte)(localHeaderOffsets[entryIndex] >> 56 & 255L);
                        offsetBytes[6] = (byte)(localHeaderOffsets[entryIndex] >> 48 & 255L);
                        offsetBytes[5] = (byte)(localHeaderOffsets[entryIndex] >> 40 & 255L);
                        offsetBytes[4] = (byte)(localHeaderOffsets[entryIndex] >> 32 & 255L);
                        offsetBytes[3] = (byte)(localHeaderOffsets[entryIndex] >> 24 & 255L);
                        offsetBytes[2] = (byte)(localHeaderOffsets[entryIndex] >> 16 & 255L);
                        offsetBytes[1] = (byte)(localHeaderOffsets[entryIndex] >> 8 & 255L);
                        offsetBytes[0] = (byte)(localHeaderOffsets[entryIndex] & 255L);
                        zipStream.Write(offsetBytes, 0, 8);
                        entryIndex++;
                    }
                    catch
                    {
                    }
                }
                // The ZIP64 end record starts here, and the locator below stores this position.
                long centralDirectoryEnd = zipStream.Position;
                // The signature, then the record size 44 as 8 bytes, made-by 45 and needed 10. The
                // 44 counts the bytes after the size field: 2+2+4+4+8+8+8+8.
                byte[] zip64EndRecord = new byte[] {
                    80,
                    75,
                    6,
                    6,
                    44,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    0,
                    45,
                    0,
                    10,
                    0
                };
                try
                {
                    zipStream.Write(zip64EndRecord, 0, zip64EndRecord.Length);
                }
                catch
                {
                }
                byte[] zeroPaddingField = new byte[8];
                // The disk number and the disk holding the central directory, both 0.
                zipStream.Write(zeroPaddingField, 0, 8);
                byte[] entryCountField = new byte[4];
                // The entry count is the number of local headers started. It is written as 8 bytes
                // (4 count bytes and 4 zero bytes) twice, once for entries on this disk and once
                // for entries in total.
                entryCountField[3] = (byte)(localHeaderOffsets.Count >> 24 & 255);
                entryCountField[2] = (byte)(localHeaderOffsets.Count >> 16 & 255);
                entryCountField[1] = (byte)(localHeaderOffsets.Count >> 8 & 255);
                entryCountField[0] = (byte)(localHeaderOffsets.Count & 255);
                zipStream.Write(entryCountField, 0, 4);
                zipStream.Write(zeroPaddingField, 0, 4);
                zipStream.Write(entryCountField, 0, 4);
                zipStream.Write(zeroPaddingField, 0, 4);
                // The central directory size is end minus start; one entry named a.txt gives 46
                // fixed bytes + 5 name bytes + 28 extra bytes = 79.
                byte[] centralDirectorySize = new byte[8];
                centralDirectorySize[7] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 56 & 255L);
                centralDirectorySize[6] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 48 & 255L);
                centralDirectorySize[5] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 40 & 255L);
                centralDirectorySize[4] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 32 & 255L);
                centralDirectorySize[3] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 24 & 255L);
                centralDirectorySize[2] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 16 & 255L);
                centralDirectorySize[1] = (byte)((centralDirectoryEnd - centralDirectoryStart) >> 8 & 255L);
                centralDirectorySize[0] = (byte)((centralDirectoryEnd - centralDirectoryStart) & 255L);
                zipStream.Write(centralDirectorySize, 0, 8);
                // The offset where the central directory begins, counted from the start of the
                // file.
                byte[] offsetField = new byte[8];
                offsetField[7] = (byte)(centralDirectoryStart >> 56 & 255L);
                offsetField[6] = (byte)(centralDirectoryStart >> 48 & 255L);
                offsetField[5] = (byte)(centralDirectoryStart >> 40 & 255L);
                offsetField[4] = (byte)(centralDirectoryStart >> 32 & 255L);
                offsetField[3] = (byte)(centralDirectoryStart >> 24 & 255L);
                offsetField[2] = (byte)(centralDirectoryStart >> 16 & 255L);
                offsetField[1] = (byte)(centralDirectoryStart >> 8 & 255L);
                offsetField[0] = (byte)(centralDirectoryStart & 255L);
                zipStream.Write(offsetField, 0, 8);
                // ZIP64 locator: the signature, the disk holding the ZIP64 end record (0), that
                // record's offset, then a total of 1 disk.
                byte[] zip64Locator = new byte[] {
                    80,
                    75,
                    6,
                    7
                };
                try
                {
                    zipStream.Write(zip64Locator, 0, zip64Locator.Length);
                }
                catch
                {
                }
                zipStream.Write(zeroPaddingField, 0, 4);
                // offsetField is reused and now holds centralDirectoryEnd, which is where the
                // ZIP64 end record was written.
                offsetField[7] = (byte)(centralDirectoryEnd >> 56 & 255L);
                offsetField[6] = (byte)(centralDirectoryEnd >> 48 & 255L);
                offsetField[5] = (byte)(centralDirectoryEnd >> 40 & 255L);
                offsetField[4] = (byte)(centralDirectoryEnd >> 32 & 255L);
                offsetField[3] = (byte)(centralDirectoryEnd >> 24 & 255L);
                offsetField[2] = (byte)(centralDirectoryEnd >> 16 & 255L);
                offsetField[1] = (byte)(centralDirectoryEnd >> 8 & 255L);
                offsetField[0] = (byte)(centralDirectoryEnd & 255L);
                zipStream.Write(offsetField, 0, 8);
                // The total disk count of 1, written as four bytes.
                zipStream.WriteByte(1);
                zipStream.Write(zeroPaddingField, 0, 3);
                // Classic end-of-central-directory record. Readers find this first and, seeing the
                // all-ones fields, go back through the locator to the ZIP64 end record.
                byte[] endRecord = new byte[] {
                    80,
                    75,
                    5,
                    6
                };
                try
                {
                    zipStream.Write(endRecord, 0, endRecord.Length);
                }
                catch
                {
                }
                // Disk numbers, entry counts, size and offset are all set to their maximum so
                // readers use the ZIP64 values. The last two zero bytes are an empty comment
                // length.
                byte[] endRecordFields = new byte[] {
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    255,
                    0,
                    0
                };
                try
                {
                    zipStream.Write(endRecordFields, 0, endRecordFields.Length);
                }
                catch
                {
                }
                // Close flushes the buffered bytes and releases the output file.
                zipStream.Close();
            }
            catch
            {
            }

        }
    }
}
