/*
 * Drives the open and save dialogs by queuing steps with Ui.Answer before the blocking call, so
 * the steps run once the dialog form appears. Each test gets a fresh temporary folder, created in
 * the constructor and deleted with its contents in Dispose. A cancelled dialog must give an empty
 * string.
 */
using System;
using System.IO;
using Partners.Application;
using Xunit;

namespace Partners.Tests
{
    public class FileDialogTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public FileDialogTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        [Fact]
        public void OpenReturnsTheChosenFile()
        {
            string file = Path.Combine(folder, "in.txt");
            File.WriteAllText(file, "");
            Ui.Answer(Ui.Choose("in.txt"));
            Assert.Equal(file, PFileDialog.GetOpenFilePath("Open", file, "Text (*.txt)|*.txt"));
        }

        [Fact]
        public void OpenCancelledGivesEmpty()
        {
            Ui.Answer(Ui.Cancel);
            Assert.Equal("", PFileDialog.GetOpenFilePath("Open", "", "All files (*.*)|*.*"));
        }

        [Fact]
        public void SaveReturnsTheChosenFileAfterTheCreatePrompt()
        {
            string file = Path.Combine(folder, "out.txt");
            // The chosen file does not exist, so the save dialog asks before creating it, and a
            // second step accepts that prompt.
            Ui.Answer(Ui.Choose("out.txt"), Ui.Accept);
            Assert.Equal(file, PFileDialog.GetSaveFilePath("Save", file, "", "All files (*.*)|*.*"));
        }

        [Fact]
        public void SaveCancelledGivesEmpty()
        {
            Ui.Answer(Ui.Cancel);
            Assert.Equal("", PFileDialog.GetSaveFilePath("Save", "", "out.txt", "All files (*.*)|*.*"));
        }
    }
}
