/*
 * A user control that slides each ellipse on its canvas horizontally with a staggered, eased
 * storyboard. StartAnimations builds one storyboard per ellipse, stores it in the control's
 * Resources and begins it. StopAnimations walks those same Resources to stop and remove each
 * storyboard, then clears them; unloading the control calls it too. StopAnimations has to run
 * between two calls to StartAnimations.
 */
namespace AlertDialogs
{
    public partial class RippleControl : System.Windows.Controls.UserControl
    {
        public RippleControl()
        {
            this.InitializeComponent();
        }

        // Using a DependencyProperty as the backing store for Fill.  This enables animation, styling, binding, etc...
        public static readonly System.Windows.DependencyProperty FillProperty =
            System.Windows.DependencyProperty.Register(StringTable.Get(9100), typeof(System.Windows.Media.Brush), typeof(RippleControl));
        public System.Windows.Media.Brush Fill
        {
            get
            {
                return (System.Windows.Media.Brush)(this.GetValue(FillProperty));
            }
            set
            {
                this.SetValue(FillProperty, value);
            }
        }

        /// <summary>
        /// Runs when the control is unloaded, so that running storyboards are stopped and dropped
        /// from Resources.
        /// </summary>
        private void This_Unloaded(object sender, System.Windows.RoutedEventArgs e) => this.StopAnimations();
        public void StartAnimations()
        {
            // Each later ellipse starts 200 ms later and has an xOffset 200 smaller; the second
            // ellipse starts at 900 ms with an xOffset of 700.
            long beginTimeOffset = 700;
            long xOffset = 900;
            // Every child of the canvas must be an Ellipse, or the cast in the loop throws.
            foreach (System.Windows.Shapes.Ellipse circle in this.AnimationCanvas.Children)
            {
                System.TimeSpan beginTime = System.TimeSpan.FromMilliseconds(beginTimeOffset);
                System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames animation = new System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames();
                animation.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(2000));
                animation.SpeedRatio = SingletonHolder119.velocidadeAnimacao();
                animation.KeyFrames.Add(new System.Windows.Media.Animation.EasingDoubleKeyFrame(0, System.Windows.Media.Animation.KeyTime.FromTimeSpan(System.TimeSpan.FromMilliseconds(350))) { EasingFunction = new System.Windows.Media.Animation.CubicEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut } });
                // ActualWidth is read at call time. With a width of 400, the second ellipse is at
                // 0 at 350 ms, 740 at 1000 ms and 1100 at 1300 ms, before the speed ratio scales
                // these times.
                animation.KeyFrames.Add(new System.Windows.Media.Animation.EasingDoubleKeyFrame(this.ActualWidth * 0.1 + xOffset, System.Windows.Media.Animation.KeyTime.FromTimeSpan(System.TimeSpan.FromMilliseconds(1000))) { EasingFunction = new System.Windows.Media.Animation.CubicEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut } });
                animation.KeyFrames.Add(new System.Windows.Media.Animation.EasingDoubleKeyFrame(this.ActualWidth + xOffset, System.Windows.Media.Animation.KeyTime.FromTimeSpan(System.TimeSpan.FromMilliseconds(1300))) { EasingFunction = new System.Windows.Media.Animation.CubicEase() { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut } });
                System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();
                storyboard.BeginTime = beginTime;
                System.Windows.Media.Animation.Storyboard.SetTargetName(storyboard, StringTable.Get(9464) + circle.Name);
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(storyboard, new System.Windows.PropertyPath(System.Windows.Media.TranslateTransform.XProperty));
                storyboard.Children.Add(animation);
                // The key is built from the ellipse name. A second start before StopAnimations
                // clears Resources adds a duplicate key, which throws.
                this.Resources.Add(StringTable.Get(9469) + circle.Name, storyboard);
                storyboard.Begin();
                beginTimeOffset += 200;
                xOffset -= 200;
            }
        }

        public void StopAnimations()
        {
            try
            {
                // Every resource is cast to Storyboard. Any exception is swallowed, and it also
                // skips the Clear below.
                foreach (System.Collections.DictionaryEntry entry in this.Resources)
                {
                    ((System.Windows.Media.Animation.Storyboard)entry.Value).Stop();
                    ((System.Windows.Media.Animation.Storyboard)entry.Value).Remove();
                }
                this.Resources.Clear();
            }
            catch (System.Exception)
            {
            }
        }
    }
}
