/*
 * The top-level window: an MDI container with a File menu. New SQL Query (Ctrl+N) opens a
 * FormEditor child over a new Document, and Connections shows FormConnections modally. The same
 * handler is attached to Load, so one editor is open when the window first appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MDIEditor
{
    /// <summary>
    /// The MDI parent of the editor windows; it opens one editor when it starts.
    /// </summary>
    public class FormMain : Form
    {
        public FormMain()
        {
            IsMdiContainer = true;
            Text = "ZalvaTra SQL Editor";
            Size = new Size(1000, 760);
            StartPosition = FormStartPosition.CenterScreen;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("New SQL Query", null, newQueryMenuItem_Click, Keys.Control | Keys.N));
            fileMenu.DropDownItems.Add(new ToolStripMenuItem("Connections...", null, connectionsMenuItem_Click));
            menu.Items.Add(fileMenu);
            MainMenuStrip = menu;
            Controls.Add(menu);

            // Load passes its own sender and EventArgs, which the handler ignores.
            Load += newQueryMenuItem_Click;
        }

        private void newQueryMenuItem_Click(object sender, EventArgs e)
        {
            FormEditor editor = new FormEditor(new Document());
            // Each call makes a separate child window inside this container.
            editor.MdiParent = this;
            editor.Show();
        }

        private void connectionsMenuItem_Click(object sender, EventArgs e)
        {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it afterwards.
            using (FormConnections frm = new FormConnections())
            {
                frm.ShowDialog(this);
            }
        }
    }
}
