using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;

namespace SoltaRio
{
    // The EML import with .mbox files as source: every message of every .mbox file
    // becomes one entry of the import list, so copying, progress, status and the
    // trial limit stay those of EMLImportProgress.
    public class MBOXImportProgress : EMLImportProgress
    {
        List<string> tempFiles = new List<string>();

        public MBOXImportProgress()
        {
            this.Text = "MBOX Import";
            lblSelectFolder.Text = "Select folder containing MBOX files";
            this.FormClosed += new FormClosedEventHandler(MBOXImportProgress_FormClosed);
        }

        protected override void ScanForFiles(string folderPath)
        {
            SearchOption option = chkIncludeSubFodlers.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            string[] files;
            try
            {
                files = Directory.GetFiles(folderPath, "*", option);
                Array.Sort(files, StringComparer.Ordinal);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            foreach (string mboxFile in files)
            {
                if (Path.GetExtension(mboxFile).ToLower() != ".mbox" || !CheckFileMboxType(mboxFile))
                {
                    continue;
                }
                try
                {
                    using (FileStream stream = new FileStream(mboxFile, FileMode.Open, FileAccess.Read))
                    using (MboxrdStorageReader reader = new MboxrdStorageReader(stream, false))
                    {
                        int number = 0;
                        MailMessage message;
                        while ((message = reader.ReadNextMessage()) != null)
                        {
                            number++;
                            string saveeml = Path.Combine(Path.GetTempPath(), "Mbox_" + GetFormNumber() + ".eml");
                            MapiMessage.FromMailMessage(message).Save(saveeml, SaveOptions.DefaultEml);
                            tempFiles.Add(saveeml);
                            ImportFileList sourceFileListItem = new ImportFileList();
                            sourceFileListItem.shortFilePath = mboxFile.Substring(folderPath.Length) + " #" + number;
                            sourceFileListItem.filePath = saveeml;
                            sourceFileListItem.status = "Pending";
                            MboxFileList.Add(sourceFileListItem);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(mboxFile + " : " + ex.Message);
                }
            }
        }

        private void MBOXImportProgress_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (string file in tempFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                }
            }
            tempFiles.Clear();
        }
    }
}
