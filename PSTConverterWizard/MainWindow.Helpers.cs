using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PSTConverterWizard
{
    public partial class MainWindow
    {
        /// <summary>The document OnRunExporterClick opens; DeleteExporterDocument removes it.</summary>
        string exporterDocument;

        /// <summary>Shows rootNode (built by BuildTreeView) as the only, expanded, tree root.</summary>
        private void AddRootTreeNode()
        {
            folderTree.Nodes.Clear();
            folderTree.Nodes.Add(rootNode);
            rootNode.Expand();
        }

        /// <summary>
        /// Gathers every file of the output tree into mergedFolderPath, one flat folder (a name
        /// already taken there gets a number in front), and logs the source of each one.
        /// </summary>
        private void CollectOutputFiles(string outputFolder, string mergedFolderPath)
        {
            string merged = Path.GetFullPath(mergedFolderPath);
            Directory.CreateDirectory(merged);
            foreach (string file in Directory.GetFiles(outputFolder, "*", SearchOption.AllDirectories))
            {
                if (Path.GetFullPath(file).StartsWith(merged + Path.DirectorySeparatorChar))
                    continue;
                string target = Path.Combine(merged, Path.GetFileName(file));
                for (int n = 1; File.Exists(target); n++)
                    target = Path.Combine(merged, n + "_" + Path.GetFileName(file));
                File.Copy(file, target);
                AppendLogLine(file + " -> " + target);
            }
        }

        private bool DeleteExporterDocument()
        {
            try
            {
                File.Delete(exporterDocument);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>Accepts a server certificate that passed the standard checks (see BypassCertificateError).</summary>
        private static bool AcceptValidCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
