/*
 * Checks that PdfCreator writes personal notes into a PDF file, and reads that file back as plain
 * text through the external pdftotext tool. The text must hold each note's title, message and
 * author, plus a "Generated:" line. A second test expects saving into a folder that does not exist
 * to throw.
 */
using System;
using System.Diagnostics;
using System.IO;
using ElreRia.Model;
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Services
{
    public class PdfCreatorTests
    {
        /// <summary>
        /// Runs pdftotext with "-" as its output file, so the text arrives on standard output; the
        /// path is quoted so that a temp path with spaces stays one argument.
        /// </summary>
        private static string PdfToText(string path)
        {
            // pdftotext comes with Debian's poppler-utils (installed by .ci/run).
            using (var process = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + path + "\" -")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            }))
            {
                // All output is read before waiting, so the child cannot block on a full pipe
                // while the test waits for it to exit.
                var text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit code, for example from an unreadable PDF, fails the test here
                // instead of yielding empty text.
                Assert.Equal(0, process.ExitCode);
                return text;
            }
        }

        [Fact]
        public void TwoPersonalNotes_AreWrittenWithTheirTitleMessageAndAuthor()
        {
            // A fresh GUID as the file name keeps concurrent runs from writing the same file.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            var pdfCreator = new PdfCreator("Personal Notes", "Personal Notes", "Tests");
            pdfCreator.AddPersonalNote(new PersonalNote { Name = "Reel 4", Message = "Boom in shot on take two.", Author = "Script", CreationDate = new DateTime(2024, 1, 31, 14, 25, 0) });
            pdfCreator.AddPersonalNote(new PersonalNote { Name = "Lighting", Message = "Reset the key light after lunch.", Author = "Gaffer", CreationDate = new DateTime(2024, 2, 1, 9, 5, 0) });

            try
            {
                pdfCreator.SaveToPdf(path);
                var text = PdfToText(path);

                Assert.Contains("Title: Reel 4", text);
                Assert.Contains("Boom in shot on take two.", text);
                Assert.Contains("Author: Script", text);
                Assert.Contains("Title: Lighting", text);
                Assert.Contains("Reset the key light after lunch.", text);
                Assert.Contains("Author: Gaffer", text);
                // Only the label is checked, not the text that follows it.
                Assert.Contains("Generated:", text);
            }
            finally
            {
                // Runs even when an assertion above fails, so no PDF is left in the temp folder.
                File.Delete(path);
            }
        }

        [Fact]
        public void SaveToPdf_IntoAFolderThatDoesNotExist_ThrowsIOException()
        {
            var pdfCreator = new PdfCreator("Personal Notes", "Personal Notes", "Tests");
            pdfCreator.AddPersonalNote(new PersonalNote { Name = "Reel 4", Message = "Boom in shot.", Author = "Script" });

            // The folder is named by a new GUID, so it does not exist; xUnit's Assert.Throws needs
            // exactly IOException, not a subclass.
            Assert.Throws<IOException>(() => pdfCreator.SaveToPdf(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "notes.pdf")));
        }
    }
}
