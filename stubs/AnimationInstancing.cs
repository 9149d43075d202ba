// Stand-in for the AnimationInstancing package: its manager reports the animation bundle as
// loaded, since there is nothing to load here.
namespace AnimationInstancing
{
    public class AnimationManager
    {
        static AnimationManager instance;

        public bool BundleLoaded = true;

        public static AnimationManager GetInstance()
        {
            return instance ??= new AnimationManager();
        }
    }
}
