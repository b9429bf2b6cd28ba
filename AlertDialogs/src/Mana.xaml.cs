/*
 * Defines a WPF user control with a bindable Brush property named Fill, and clears ten storyboards
 * held in its own resources when the control is unloaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace AlertDialogs
{
    /// <summary>
    /// Interaction logic for FillAnimationControl.xaml
    /// </summary>
    public partial class FillAnimationControl : UserControl
    {
        public FillAnimationControl()
        {
            // Loads the XAML markup, which supplies the Resources entries that the unload handler
            // looks up by key.
            InitializeComponent();
        }

        /// <summary>
        /// Registered without metadata, so the default value is null and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register(
                "Fill",
                typeof(Brush),
                typeof(FillAnimationControl));

        public Brush Fill
        {
            // Bindings and XAML set the value through SetValue directly, so logic added to this
            // wrapper would be skipped.
            get { return (Brush)GetValue(FillProperty); }
            set { SetValue(FillProperty, value); }
        }

        /// <summary>
        /// Each key must exist in Resources and hold a Storyboard, or the cast or the Remove call
        /// throws.
        /// </summary>
        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            ((Storyboard)Resources["RootStoryboard"]).Remove();
            ((Storyboard)Resources["PulseStoryboard"]).Remove();
            ((Storyboard)Resources["ShowStoryboard"]).Remove();
            ((Storyboard)Resources["HideStoryboard"]).Remove();
            ((Storyboard)Resources["FlashStoryboard"]).Remove();
            ((Storyboard)Resources["SlideStoryboard"]).Remove();
            ((Storyboard)Resources["ExpandStoryboard"]).Remove();
            ((Storyboard)Resources["CollapseStoryboard"]).Remove();
            ((Storyboard)Resources["ReturnStoryboard"]).Remove();
            ((Storyboard)Resources["ResetStoryboard"]).Remove();
        }
    }
}
