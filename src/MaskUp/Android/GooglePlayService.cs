/*
 * Android IGameService in which every member is an empty no-op except OpenLink, which hands the
 * string to the system launcher.
 */
using MaskUp.Shared;
using static MaskUp.Shared.World;

namespace MaskUp.Android
{
    class GooglePlayService : IGameService
    {
        public void Construct(Game1 game)
        {

        }

        public void Init()
        {

        }

        public void LoadContent()
        {

        }

        public void SubmitScore(int score, RunType run_type)
        {

        }

        public void UnlockAchievement(string str)
        {

        }

        public void Update()
        {

        }

        public void OpenLink(string s)
        {
            // The task is not awaited, so OpenLink returns before the launcher finishes.
            Xamarin.Essentials.Launcher.TryOpenAsync(s);
        }
    }
}
