/*
 * Averages frame durations in a ring buffer of Samples slots with a running sum, so framerate is
 * Samples divided by the sum of the stored durations.
 */
namespace MaskUp.Shared
{
    public class FrameCounter
    {
        #region Field

        int samples;
        int currentFrame;
        double[] frametimes;
        double currentFrametimes;

        public double framerate { get { return samples / currentFrametimes; } }
        #endregion





        #region Constructor

        public FrameCounter(int Samples)
        {
            samples = Samples;
            currentFrame = 0;
            frametimes = new double[samples];
        }
        #endregion





        #region Method

        /// <summary>
        /// Advances before writing, so the first sample lands in slot 1; the old slot is subtracted
        /// before the new value is added. Unfilled slots count as zero, so with 60 samples a single
        /// 1/60 s frame gives 3600.
        /// </summary>
        public void Update(double timeSinceLastFrame)
        {
            currentFrame++;
            if(currentFrame >= frametimes.Length)
            {
                currentFrame = 0;
            }
            currentFrametimes -= frametimes[currentFrame];
            frametimes[currentFrame] = timeSinceLastFrame;
            currentFrametimes += frametimes[currentFrame];
        }

        #endregion
    }
}
