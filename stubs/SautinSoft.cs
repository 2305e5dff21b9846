// Stands in for SautinSoft UseOffice (Word automation) and PdfVision. UseOffice hands on to LibreOffice
// (Debian libreoffice-writer): soffice --headless converts the HTML input to .doc, .docx, .rtf or .pdf.
// InitWord returns 0 when soffice is found on the PATH, 4 when it is not (no Word). ConvertFile returns 0 on
// success, 1 when the input cannot be read, 2 when the output cannot be written, 3 when the conversion fails,
// 4 without InitWord. PdfVision is only declared as a field in the program: an empty type.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SautinSoft
{
    public class UseOffice
    {
        public enum eDirection
        {
            HTML_to_DOC,
            HTML_to_DOCX,
            HTML_to_RTF,
            HTML_to_PDF
        }

        static readonly string[] Filters = { "doc:MS Word 97", "docx:MS Word 2007 XML", "rtf:Rich Text Format", "pdf:writer_pdf_Export" };

        string soffice;

        public string Serial { get; set; }

        public int InitWord()
        {
            soffice = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator)
                .Select(dir => Path.Combine(dir, "soffice")).FirstOrDefault(File.Exists);
            return soffice != null ? 0 : 4;
        }

        public void CloseWord()
        {
            soffice = null;
        }

        // the HTML is read as a Writer document; the result is written to a fresh folder, then moved to outputFile;
        // soffice gets the input with '/' (it cannot open the program's '\' paths, which Mono maps)
        public int ConvertFile(string inputFile, string outputFile, eDirection direction)
        {
            if (soffice == null)
            {
                return 4;
            }
            if (!File.Exists(inputFile))
            {
                return 1;
            }
            string source = Path.DirectorySeparatorChar == '/' ? inputFile.Replace('\\', '/') : inputFile;
            string outDir = Path.Combine(Path.GetTempPath(), "useoffice-" + Guid.NewGuid().ToString("N"));
            string profile = new Uri(Path.Combine(Path.GetTempPath(), "useoffice-profile-" + Process.GetCurrentProcess().Id)).AbsoluteUri;
            string filter = Filters[(int)direction];
            ProcessStartInfo start = new ProcessStartInfo(soffice, "-env:UserInstallation=" + profile
                + " --headless --infilter=\"HTML (StarWriter)\" --convert-to \"" + filter + "\" --outdir \"" + outDir + "\" \"" + source + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            try
            {
                using (Process process = Process.Start(start))
                {
                    process.StandardError.ReadToEndAsync();
                    process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                }
                string result = Path.Combine(outDir, Path.GetFileNameWithoutExtension(source) + "." + filter.Split(':')[0]);
                if (!File.Exists(result))
                {
                    return 3;
                }
                File.Delete(outputFile);
                File.Move(result, outputFile);
                return 0;
            }
            catch (IOException)
            {
                return 2;
            }
            finally
            {
                if (Directory.Exists(outDir))
                {
                    Directory.Delete(outDir, true);
                }
            }
        }
    }

    public class PdfVision
    {
    }
}
