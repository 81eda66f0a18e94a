// Stand-in for the ZenmerexGames build of the rate-me and more-games SDK: the WelbeVel stand-ins under this build's names.
namespace ZenmerexGames.Common
{
    public class Singleton<T> : WelbeVel.Common.Singleton<T> where T : class, new()
    {
    }
}

namespace ZenmerexGames.Rateme
{
    public class RatemeHandler : WelbeVel.Rateme.RatemeHandler
    {
    }

    public class RatemeLevelHandler : WelbeVel.Rateme.RatemeLevelHandler
    {
    }
}

namespace ZenmerexGames.MoreGames
{
    public class MoreGamesManager : WelbeVel.MoreGames.MoreGamesManager
    {
    }
}
