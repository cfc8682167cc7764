/*
 * Dialog for entering a clip duration that switches its timecode control into editing mode once
 * the window has first rendered.
 */
using System;

using mResUILibrary.Controls;

namespace ElreRia.Views
{
    public partial class ClipDurationInputView
    {
        public ClipDurationInputView() : base(false)
        {
            InitializeComponent();
            ContentRendered += OnContentRendered;
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            // Called on ContentRendered, after the control has been rendered.
            ClipDurationTimecodeUserControl.ToggleTimecodeEditingMode();
        }
    }
}
