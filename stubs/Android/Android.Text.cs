// Stand-in for Android.Text (Mono.Android): the TextChanged event's arguments.
namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
    }
}
