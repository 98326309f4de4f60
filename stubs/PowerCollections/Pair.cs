// Stand-in for Wintellect.PowerCollections.Pair<TFirst,TSecond>: a struct of two public fields, First and Second.
namespace Wintellect.PowerCollections
{
    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
