using System;

namespace Quant.Framework.ViewModels
{
    /// <summary>
    /// Event args to report when the selected index in the WatchListCollection is changed
    /// </summary>
    public class SelectedIndexChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The new selected index
        /// </summary>
        public int NewSelectedIndex {get;set;}

        /// <summary>
        /// The instrument that is now selected
        /// </summary>
        public InstrumentDescriptor NewSelectedInstrument {get;set;}
    }

    /// <summary>
    /// Event handler for selected index changed events of the WatchListCollection
    /// </summary>
    /// <param name="sender">The object that triggered this event</param>
    /// <param name="e">Arguments for the event</param>
    public delegate void SelectedIndexChangedEventHandler(object sender , SelectedIndexChangedEventArgs e);
}
