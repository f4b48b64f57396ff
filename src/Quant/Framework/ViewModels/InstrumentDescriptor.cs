namespace Quant.Framework.ViewModels
{
    /// <summary>
    /// Describes an instrument of the watch list.
    /// </summary>
    public class InstrumentDescriptor
    {
    }
}
