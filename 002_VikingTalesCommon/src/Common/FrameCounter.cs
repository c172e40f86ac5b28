namespace VikingTales.Common.Common
{
    /// <summary>
    /// Frames per second, averaged over about the last second of frames.
    /// </summary>
    public class FrameCounter
    {
        private float _seconds;
        private int _frames;

        public float FramesPerSecond { get; private set; }

        public void Update(float elapsedSeconds)
        {
            _seconds += elapsedSeconds;
            _frames++;
            if (_seconds < 1) return;
            FramesPerSecond = _frames / _seconds;
            _seconds = 0;
            _frames = 0;
        }
    }
}
