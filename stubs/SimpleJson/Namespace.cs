// Stand-in for SimpleJson: the game's files name its namespace in `using` lines only, so one marker type makes them resolve.
namespace SimpleJson
{
    public class JsonObject
    {
    }
}
