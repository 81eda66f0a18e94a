// Stand-in for the VascoGames build of the rate-me SDK: the WelbeVel level handler under this build's name.
namespace VascoGames.Rateme
{
    public class RatemeLevelHandler : WelbeVel.Rateme.RatemeLevelHandler
    {
    }
}
