/*
 * Supplies a user control that, while animations are enabled in AppState, animates its own Margin
 * from a uniform 5 to ToThickness over 300 ms when the mouse enters, and back to 5 when it leaves.
 * While expanded, it hides an inner Grid named gdSidebar, found among the direct children of its
 * root Grid, and shows that Grid again on leave. The control sets itself as its own DataContext.
 * On dispatcher shutdown it detaches the mouse handlers and clears any running margin animation.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AlertDialogs
{
    /// <summary>
    /// Interaction logic for V.xaml
    /// </summary>
    public partial class HoverMarginControl : UserControl
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(HoverMarginControl));
        public static readonly DependencyProperty OverProperty = DependencyProperty.Register("Over", typeof(Brush), typeof(HoverMarginControl));
        public static readonly DependencyProperty ToThicknessProperty = DependencyProperty.Register("ToThickness", typeof(Thickness), typeof(HoverMarginControl));
        public HoverMarginControl()
        {
            InitializeComponent();
            // Bindings inside the control that have no explicit source resolve against the
            // control's own properties.
            this.DataContext = this;
            this.Dispatcher.ShutdownStarted += this.This_Unloaded;
        }
        public Brush Fill
        {
            get => (Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }
        public Brush Over
        {
            get => (Brush)GetValue(OverProperty);
            set => SetValue(OverProperty, value);
        }
        public Thickness ToThickness
        {
            get => (Thickness)GetValue(ToThicknessProperty);
            set => SetValue(ToThicknessProperty, value);
        }
        private void This_Unloaded(object sender, EventArgs e)
        {
            this.Dispatcher.ShutdownStarted -= this.This_Unloaded;
            this.MouseEnter -= this.This_MouseEnter;
            this.MouseLeave -= this.This_MouseLeave;
            this.ResetThickness();
        }
        private void This_MouseEnter(object sender, MouseEventArgs e)
        {
            // The animation starts only from the resting margin: left and top must both be exactly
            // 5, so a re-entry while the margin is expanded or still animating is ignored. When
            // ToThickness is 5 on all sides there is nothing to animate. For example, a
            // ToThickness of 12 grows the margin from 5 to 12.
            if (Margin.Left == 5 && Margin.Top == 5 && ToThickness != new Thickness(5) && AppState.habilitarAnimacoes)
            {
                ThicknessAnimation da = new(new Thickness(5), ToThickness, new Duration(TimeSpan.FromMilliseconds(300)));
                this.BeginAnimation(FrameworkElement.MarginProperty, da);
                // If sender is not a HoverMarginControl, the cast yields null, the lookup returns
                // null and the inner grid is left as it is.
                HoverMarginControl? userControl = sender as HoverMarginControl;
                Grid? g = this.GetGridFromUserControl(userControl);
                if (g != null)
                {
                    g.Visibility = Visibility.Hidden;
                }
            }
        }
        private void This_MouseLeave(object sender, MouseEventArgs e)
        {
            if (ToThickness != new Thickness(5) && AppState.habilitarAnimacoes)
            {
                // The animation starts from the current Margin, which already reflects any running
                // animation, so leaving mid-expansion reverses from where the margin stopped
                // instead of jumping.
                ThicknessAnimation da = new(Margin, new Thickness(5), new Duration(TimeSpan.FromMilliseconds(300)));
                this.BeginAnimation(FrameworkElement.MarginProperty, da);
                HoverMarginControl? userControl = sender as HoverMarginControl;
                Grid? g = this.GetGridFromUserControl(userControl);
                if (g != null)
                {
                    g.Visibility = Visibility.Visible;
                }
            }
        }
        private void ResetThickness()
        {
            if (AppState.habilitarAnimacoes)
            {
                // Passing null removes the margin animation, so Margin falls back to its base
                // value.
                this.BeginAnimation(FrameworkElement.MarginProperty, null);
            }
        }
        /// <summary>
        /// Obtém uma instancia <see cref="Grid"/> que esta dentro de um UserControl (this.Content).
        /// </summary>
        /// <param name="userControl"><see cref="UserControl"/> para obter a instancia <see cref="Grid"/>.</param>
        /// <returns>A instancia <see cref="Grid"/> caso não sejá nula.</returns>
        private Grid? GetGridFromUserControl(HoverMarginControl? userControl)
        {
            if (userControl?.Content is Grid grid)
            {
                // LogicalTreeHelper.GetChildren returns only immediate children, so a gdSidebar
                // nested deeper is not found. SingleOrDefault gives null when nothing matches and
                // throws InvalidOperationException when two direct children share that name.
                return LogicalTreeHelper.GetChildren(grid).OfType<Grid>().Where(g => g.Name.Equals("gdSidebar")).SingleOrDefault();
            }
            else
            {
                return null;
            }
        }
    }
}
