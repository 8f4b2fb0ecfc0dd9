// Stand-in for the maker's MessageBoxStyle library, which can't be had here: a plain modal
// message window with a caption above the message and an OK button that closes it.
using System.Windows.Forms;

namespace MessageBoxStyle
{
    public class MessageBoxStyle_Ok : Form
    {
        public MessageBoxStyle_Ok(string title, string caption, string message)
        {
            Text = title;
            Width = 520;
            Height = 320;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill });
            Controls.Add(new Label { Text = caption, Dock = DockStyle.Top });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
