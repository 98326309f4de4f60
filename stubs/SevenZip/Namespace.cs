// Stand-in for the 7-Zip LZMA SDK (SevenZip): the game's files name its namespace in `using` lines only, so one marker type makes them resolve.
namespace SevenZip
{
    public interface ICodeProgress
    {
    }
}
