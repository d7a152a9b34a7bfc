/*
 * An IGameService whose members all do nothing, so scores, achievements, link openings and updates
 * are simply dropped.
 */
namespace MaskUp.Shared
{
    public class FakeGameService : IGameService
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

        public void SubmitScore(int score, World.RunType run_type)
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
        }
    }
}
