using System;
using System.Linq;
using System.Windows.Forms;

namespace Partners.Tests
{
    // Plays the user of the modal forms that the code under test opens (under Mono a file
    // dialog or a message box is a Form in Application.OpenForms): each newly topmost form gets
    // the next step. Steps run through BeginInvoke, so that a click that opens another modal form
    // returns to the message loop first and the timer goes on ticking.
    static class Ui
    {
        public static void Answer(params Action<Form>[] steps)
        {
            Timer timer = new Timer { Interval = 200 };
            Form done = null;
            int next = 0, ticks = 0;
            timer.Tick += (sender, e) => {
                FormCollection open = System.Windows.Forms.Application.OpenForms;
                if (next == steps.Length || ++ticks > 100) {   // all answered, or a form never came: give up
                    timer.Stop();
                    if (next < steps.Length) foreach (Form form in open.Cast<Form>().ToList()) form.Close();
                    return;
                }
                Form top = open.Count == 0 ? null : open[open.Count - 1];
                if (top == null || top == done || !top.Visible) return;
                done = top;
                top.BeginInvoke(steps[next++], top);
            };
            timer.Start();
        }

        public static void Accept(Form form) { ((Button)form.AcceptButton).PerformClick(); }

        public static void Cancel(Form form) { ((Button)form.CancelButton).PerformClick(); }

        // Types a name into a file dialog's file-name box and confirms it.
        public static Action<Form> Choose(string fileName)
        {
            return form => {
                form.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                Accept(form);
            };
        }
    }
}
