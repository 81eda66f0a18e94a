// Stand-in for the Curvy spline plug-in's metadata marker interface.
namespace FluffyUnderware.Curvy
{
    public interface ICurvyMetadata
    {
    }
}
