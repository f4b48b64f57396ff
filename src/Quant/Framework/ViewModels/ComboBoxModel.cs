using System.Collections.ObjectModel;

namespace Quant.Framework.ViewModels
{
    /// <summary>
    /// The items of a drop-down list and the selected one.
    /// </summary>
    public class ComboBoxModel
    {
        public ObservableCollection<ComboBoxItemModel> Items { get; set; }

        public int SelectedIndex { get; set; }
    }

    /// <summary>
    /// One item of a drop-down list: the text shown and the value it stands for.
    /// </summary>
    public class ComboBoxItemModel
    {
        public ComboBoxItemModel(string text, string value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public string Value { get; set; }
    }
}
