/*
 * Stand-in for DevExpress.Utils.AppearanceObject and AppearanceOptions (DevExpress WinForms), with
 * only the members Zaldazo.Utilities calls: a back colour that its owner uses while UseBackColor is set.
 */
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        private Color backColor;

        public AppearanceObject()
        {
            Options = new AppearanceOptions(this);
        }

        public event EventHandler Changed;

        public AppearanceOptions Options { get; private set; }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class AppearanceOptions
    {
        private readonly AppearanceObject owner;
        private bool useBackColor;

        internal AppearanceOptions(AppearanceObject owner)
        {
            this.owner = owner;
        }

        public bool UseBackColor
        {
            get { return useBackColor; }
            set { useBackColor = value; owner.OnChanged(); }
        }
    }
}
