// Stand-in for Boo.Lang.List<T>, the list type RomanceHandler imports.
namespace Boo.Lang
{
    public class List<T> : System.Collections.Generic.List<T>
    {
    }
}
