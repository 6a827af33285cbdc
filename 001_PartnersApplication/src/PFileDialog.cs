/*
 * Wraps the Windows Forms open and save file dialogs in two static methods that each return the
 * chosen full path, or an empty string when the dialog is not confirmed. Both take the starting
 * folder from the directory part of a given path, or from the process's current directory when
 * that path is empty. Each call builds its own dialog, shows it modally, reads the result and then
 * disposes it.
 */
using System.IO;
using System.Windows.Forms;

namespace Partners.Application
{
    /// <summary>
    /// ファイル ダイアログ表示クラス
    /// </summary>
    public static class PFileDialog
    {
        /// <summary>
        /// ファイル参照
        /// </summary>
        /// <param name="Val_DialogTitle">ダイアログ タイトル</param>
        /// <param name="Val_DefaultPath">初期ディレクトリ パス</param>
        /// <param name="Val_FileFilter">拡張子　／例⇒ "bmp files (*.bmp)|*.bmp|All files (*.*)|*.*"</param>
        /// <returns></returns>
        public static string GetOpenFilePath(string Val_DialogTitle, string Val_DefaultPath, string Val_FileFilter)
        {
            string SETTING_PATH;
            // Val_DefaultPath is read as a file path and only its folder is kept; for example
            // "C:\data\a.bmp" gives "C:\data", while a bare folder "C:\data" gives "C:\".
            if (Val_DefaultPath != "")
            {
                SETTING_PATH = Path.GetDirectoryName(Val_DefaultPath);
            }
            else
            {
                // An empty path falls back to the working directory, which may itself change as
                // users browse.
                SETTING_PATH = Directory.GetCurrentDirectory();
            }

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.Title = Val_DialogTitle;
            openFileDialog1.InitialDirectory = SETTING_PATH;
            // Cleared so the dialog opens with no file preselected.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = Val_FileFilter;

            string result;
            // Any result other than OK, such as Cancel, yields "", so callers must test for the
            // empty string.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                result = openFileDialog1.FileName;
            }
            else
            {
                result = "";
            }
            // FileName is copied into result before disposal, so the returned value stays usable
            // afterwards.
            openFileDialog1.Dispose();
            return result;
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <param name="Val_DialogTitle">ダイアログ タイトル</param>
        /// <param name="Val_DefaultPath">初期ディレクトリ パス</param>
        /// <param name="Val_DefaultFile">初期ファイル名</param>
        /// <param name="Val_FileFilter">拡張子　／例⇒ "bmp files (*.bmp)|*.bmp|All files (*.*)|*.*"</param>
        /// <returns></returns>
        public static string GetSaveFilePath(string Val_DialogTitle, string Val_DefaultPath, string Val_DefaultFile, string Val_FileFilter)
        {
            string SETTING_PATH;
            if (Val_DefaultPath != "")
            {
                // Same folder rule as GetOpenFilePath: only the directory part of the path is
                // used.
                SETTING_PATH = Path.GetDirectoryName(Val_DefaultPath);
            }
            else
            {
                SETTING_PATH = Directory.GetCurrentDirectory();
            }

            SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
            SaveFileDialog1.Title = Val_DialogTitle;
            SaveFileDialog1.InitialDirectory = SETTING_PATH;
            // Pre-fills the name box so the user can accept a suggested file name.
            SaveFileDialog1.FileName = Val_DefaultFile;
            SaveFileDialog1.Filter = Val_FileFilter;

            //ダイアログボックスを閉じる前に現在のディレクトリを復元するようにする
            SaveFileDialog1.RestoreDirectory = true;
            // ヘルプボタンを表示する
            SaveFileDialog1.ShowHelp = true;
            // メッセージ欄選択されたファイル名が存在しない場合、新規に作成するかどうかを確認を表示
            SaveFileDialog1.CreatePrompt = true;

            string result;
            if (SaveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                result = SaveFileDialog1.FileName;
            }
            else
            {
                result = "";
            }
            SaveFileDialog1.Dispose();
            return result;
        }
    }
}
