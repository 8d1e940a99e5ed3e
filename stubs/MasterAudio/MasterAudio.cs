// Stand-in for DarkTonic.MasterAudio: the game only imports the namespace and calls none of its
// members, so the namespace holds an empty MasterAudio that plays nothing.
namespace DarkTonic.MasterAudio
{
    public class MasterAudio
    {
    }
}
