using System;
using System.IO;
using System.Windows.Forms;
using Partners.Application;
using Partners.CastObject;
using Partners.Licence;

// A host program's part: the licence dialog first, then the file dialogs, then a date from
// the command line (year month day, or year month day hour minute second).
// Kept out of the Partners namespaces, where Application would mean Partners.Application.
namespace Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();

            LicenceResister licence = new LicenceResister("EX-0001", @"Software\PartnersExample");
            Application.Run(licence);
            if (licence.Get_LicenceType() == 1) {   //動作不可
                Console.WriteLine("The licence does not allow this program to run.");
                return 1;
            }

            string openPath = PFileDialog.GetOpenFilePath("Open", "", "All files (*.*)|*.*");
            Console.WriteLine("Open: " + openPath);
            string savePath = PFileDialog.GetSaveFilePath("Save", openPath, Path.GetFileName(openPath), "All files (*.*)|*.*");
            Console.WriteLine("Save: " + savePath);

            try {
                if (args.Length == 6) {
                    DateTime date = CastDateTime.FromString(args[0], args[1], args[2], args[3], args[4], args[5]);
                    Console.WriteLine("Date: " + CastString.FromDateTime_ToDateTime(date));
                } else if (args.Length == 3) {
                    DateTime date = CastDateTime.FromString(args[0], args[1], args[2]);
                    Console.WriteLine("Date: " + CastString.FromDateTime_ToDate(date));
                }
            } catch (FormatException) {
                Console.WriteLine();
                Console.WriteLine("Not a date: " + string.Join(" ", args));
                return 2;
            }
            return 0;
        }
    }
}
