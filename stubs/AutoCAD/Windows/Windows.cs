// Stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Windows): palette sets shown as real WinForms windows, docking sides and context menus.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum DockSides
    {
        Left = 1,
        Right = 2
    }

    /// <summary>A tool window holding one tab for each control added; closing it only hides it.</summary>
    public class PaletteSet
    {
        readonly Form form = new Form { FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false, Size = new Size(280, 640) };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        DockSides dock;

        public PaletteSet(string name)
        {
            form.Text = name;
            form.Controls.Add(tabs);
            form.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    form.Hide();
                }
            };
        }

        public int Count => tabs.TabPages.Count;

        public bool IsDisposed => form.IsDisposed;

        public bool Visible
        {
            get { return form.Visible; }
            set { form.Visible = value; }
        }

        /// <summary>Left or Right puts the window at that edge of the screen, as tall as the screen.</summary>
        public DockSides Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                if (value == DockSides.Left || value == DockSides.Right)
                    form.SetBounds(value == DockSides.Left ? area.Left : area.Right - form.Width, area.Top, form.Width, area.Height);
            }
        }

        public void Add(string name, Control control)
        {
            TabPage page = new TabPage(name);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }

        public void Remove(int index)
        {
            tabs.TabPages.RemoveAt(index);
        }
    }

    /// <summary>A right-click menu: a title and its items.</summary>
    public class ContextMenuExtension
    {
        public string Title { get; set; }

        public List<MenuItem> MenuItems { get; } = new List<MenuItem>();
    }

    public class MenuItem
    {
        public MenuItem(string text)
        {
            Text = text;
        }

        public string Text { get; set; }

        public event EventHandler Click;

        /// <summary>Raises Click, as choosing the item does.</summary>
        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }
}
