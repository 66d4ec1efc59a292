// Stand-in for the Silverlight 5 System.Xaml.IMarkupExtension<T> interface (WPF has only the
// MarkupExtension base class).
namespace System.Xaml
{
    public interface IMarkupExtension<out T> where T : class
    {
        T ProvideValue(IServiceProvider serviceProvider);
    }
}
