/*
 * Platform service contract the game calls for setup, per-frame updates, achievements, scores and
 * opening links.
 */
using static MaskUp.Shared.World;

namespace MaskUp.Shared
{
    public interface IGameService
    {
        void Construct(Game1 game);
        void Init();
        void LoadContent();
        void Update();
        void UnlockAchievement(string str);
        void SubmitScore(int score, RunType run_type);
        void OpenLink(string v);
    }
}
