/*
 * Shows an alert window over an owner window, either modally through ShowAlert, which returns the
 * chosen button as a LevelKind, or modelessly through ShowAlertWindow, which returns the window so
 * the caller can end it later. Configure fills in the text, icon and buttons, and it defers the
 * entrance animation to Loaded. Each button handler stores its choice in the shared static result
 * and calls SaveAndHide, which saves the optional checkbox setting, hides the dialog box and runs
 * AnimateOut. AnimateOut fades the overlay and finishes in Close, or it calls Close at once when
 * animations are off. Close releases the animations and button handlers, forces a garbage
 * collection and then ends the window.
 */
using PelveVik;
using System.Collections;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace AlertDialogs
{
    /// <summary>
    /// Interaction logic for AlertaGridScreen.xaml
    /// </summary>
    public partial class AlertWindow : Window
    {
        /// <summary>
        /// The newest alert. The button handlers and Close act on their own instance, not on this
        /// field, so opening a new alert does not redirect them.
        /// </summary>
        private static AlertWindow _alerta;
        /// <summary>
        /// Only AnimateOut sets this, and only when animations are enabled. It stays null
        /// otherwise, so Close and ReleaseResources check it before touching it.
        /// </summary>
        private Storyboard hideStoryboard;

        /// <summary>
        /// This holds the last choice across all alerts. ShowAlert sets it to Fechar before the
        /// dialog opens, so a dialog closed without a button press returns Fechar.
        /// </summary>
        private static LevelKind _resultadoAlerta;

        public AlertWindow()
            : base()
        {
            // The named elements that the other methods use (buttons, icons, panels) exist only
            // after this call.
            this.InitializeComponent();
        }

        /// <summary>
        /// This runs when the fade-out storyboard ends. Because this call is made inside
        /// AlertWindow, this.Close resolves to the new Close below and not to Window.Close.
        /// </summary>
        private void sbOcultar_Completed(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each Click and TouchUp handler stores its result before SaveAndHide. The value is
        /// therefore already set when ShowDialog in ShowAlert returns and reads it.
        /// </summary>
        private void btnSim_Click(object sender, RoutedEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Sim;
            this.SaveAndHide();
        }

        private void btnNao_Click(object sender, RoutedEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Nao;
            this.SaveAndHide();
        }

        private void btnContinuar_Click(object sender, RoutedEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Continuar;
            this.SaveAndHide();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Cancelar;
            this.SaveAndHide();
        }

        private void btnFechar_Click(object sender, RoutedEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Fechar;
            this.SaveAndHide();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Ok;
            this.SaveAndHide();
        }

        /// <summary>
        /// The TouchUp handlers store the same values as their Click counterparts, so touch and
        /// mouse give the same results.
        /// </summary>
        private void btnSim_TouchUp(object sender, TouchEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Sim;
            this.SaveAndHide();
        }

        private void btnNao_TouchUp(object sender, TouchEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Nao;
            this.SaveAndHide();
        }

        private void btnContinuar_TouchUp(object sender, TouchEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Continuar;
            this.SaveAndHide();
        }

        private void btnCancelar_TouchUp(object sender, TouchEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Cancelar;
            this.SaveAndHide();
        }

        private void btnFechar_TouchUp(object sender, TouchEventArgs e)
        {
            _resultadoAlerta = LevelKind.AlertaResultado_Fechar;
            this.SaveAndHide();
        }

        /// <summary>
        /// This blocks until the dialog ends and returns the last stored choice, which is Fechar
        /// when no button set one.
        /// </summary>
        public static LevelKind ShowAlert(Window owner, string message, string title, ItemKind icon, StatusKind buttons, bool showDontShowAgain = false)
        {
            _alerta = new AlertWindow();
            // The owner must not be null, because its Topmost and WindowState are read before
            // anything else. Copying them keeps the alert above a topmost owner and in the same
            // window state.
            _alerta.Topmost = owner.Topmost;
            _alerta.WindowState = owner.WindowState;
            _alerta.Owner = owner;
            // Only this path can show the checkbox. SaveAndHide checks that visibility to decide
            // whether to save the setting.
            if (showDontShowAgain == true)
            {
                _alerta.dontShowAgainCheckBox.Visibility = Visibility.Visible;
            }
            // Animate is always true here, so AppState.habilitarAnimacoes alone decides whether
            // the entrance slides.
            _alerta.Configure(message, title, icon, buttons, true);
            _resultadoAlerta = LevelKind.AlertaResultado_Fechar;
            _alerta.ShowDialog();
            return _resultadoAlerta;
        }

        /// <summary>
        /// This returns right after Show and stores no result for the caller. The caller ends the
        /// window through Close or SaveAndHide on the returned instance.
        /// </summary>
        public static AlertWindow ShowAlertWindow(Window owner, string message, string title, StatusKind buttons, bool animate = true)
        {
            _alerta = new AlertWindow();
            _alerta.Topmost = owner.Topmost;
            _alerta.WindowState = owner.WindowState;
            _alerta.Owner = owner;
            // For example, animate true gives the Aguarde icon, with the content panel animating
            // and a sliding entrance. Animate false gives SemIcone and sets the margin directly.
            _alerta.Configure(message, title, (animate ? ItemKind.Aguarde : ItemKind.SemIcone), buttons, animate);
            _alerta.Show();
            return _alerta;
        }

        private void Configure(string message, string title, ItemKind icon, StatusKind buttons, bool animate = true)
        {
            this.messageText.Text = message;
            this.titleText.Text = title;
            this.SetIcon(icon);
            this.SetButtons(buttons);
            // ActualHeight is 0 until the window is laid out, so the entrance waits for Loaded.
            this.Loaded += (sender, e) => this.AnimateIn(animate);
        }        

        /// <summary>
        /// The window closes through AnimateOut afterwards. That path depends only on
        /// AppState.habilitarAnimacoes, not on the animate flag used at entry.
        /// </summary>
        public void SaveAndHide()
        {
            if (this.dontShowAgainCheckBox.Visibility == Visibility.Visible)
            {
                // The setting is the inverse of the box. A checked box gives 1, 1 == 0 is false,
                // so false is stored. An unchecked box gives 0, so true is stored.
                PelveVik.Properties.Settings.Default.mostrarAlertaEdicao = (this.dontShowAgainCheckBox.IsChecked == true ? 1 : 0) == 0;
                PelveVik.Properties.Settings.Default.Save();
                // Collapsing the checkbox makes a second call skip the save.
                this.dontShowAgainCheckBox.Visibility = Visibility.Collapsed;
            }
            // The dialog box vanishes at once, while the overlay still fades out in AnimateOut.
            this.dialogBorder.Visibility = Visibility.Hidden;

            this.AnimateOut();
        }

        private void SetIcon(ItemKind icon)
        {
            // Informacao and Mensagem both show infoIcon. Any value without a case leaves every
            // element as the XAML defines it.
            switch (icon) {
                case ItemKind.Informacao:
                    this.infoIcon.Visibility = Visibility.Visible;
                    break;
                case ItemKind.Mensagem:
                    this.infoIcon.Visibility = Visibility.Visible;
                    break;
                case ItemKind.Pergunta:
                    this.questionIcon.Visibility = Visibility.Visible;
                    break;
                case ItemKind.Erro:
                    this.errorIcon.Visibility = Visibility.Visible;
                    break;
                case ItemKind.Aviso:
                    this.warningIcon.Visibility = Visibility.Visible;
                    break;
                // The icon column is removed and the message gets a uniform margin of 20. The
                // content panel's animations started here are stopped in ReleaseResources.
                case ItemKind.Aguarde:
                    this.iconCanvas.Visibility = Visibility.Collapsed;
                    this.messagePanel.Margin = new Thickness(20);
                    this.contentPanel.Visibility = Visibility.Visible;
                    this.contentPanel.StartAnimations();
                    break;
                case ItemKind.SemIcone:
                    this.iconCanvas.Visibility = Visibility.Collapsed;
                    this.messagePanel.Margin = new Thickness(20);
                    break;
                default:
                    break;
            }
        }

        private void SetButtons(StatusKind buttons)
        {
            // Nenhum, or any value without a case, makes no button visible. The dialog then ends
            // only when code calls Close or SaveAndHide.
            switch (buttons) {
                case StatusKind.Cancelar:
                    this.cancelButton.Visibility = Visibility.Visible;
                    break;
                case StatusKind.Continuar:
                    this.continueButton.Visibility = Visibility.Visible;
                    break;
                case StatusKind.ContinuarCancelar:
                    this.continueButton.Visibility = Visibility.Visible;
                    this.cancelButton.Visibility = Visibility.Visible;
                    break;
                case StatusKind.Fechar:
                    this.closeButton.Visibility = Visibility.Visible;
                    break;
                case StatusKind.Ok:
                    this.okButton.Visibility = Visibility.Visible;
                    break;
                case StatusKind.SimNao:
                    this.yesButton.Visibility = Visibility.Visible;
                    this.noButton.Visibility = Visibility.Visible;
                    break;
                case StatusKind.Nenhum:
                default:
                    break;
            }
        }

        /// <summary>
        /// This detaches every Click and TouchUp handler from the button. Any exception during the
        /// reflection is swallowed, which leaves the handlers attached while the cleanup continues.
        /// </summary>
        private void RemoveHandlers(Button button)
        {
            try
            {
                // This reads a non-public instance property of UIElement by a name taken from
                // StringTable. When it yields null, nothing is removed.
                object handlersStore = typeof(UIElement).GetProperty(StringTable.Get(2852), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button, null);
                if (handlersStore != null)
                {
                    MethodInfo getHandlers = handlersStore.GetType().GetMethod(StringTable.Get(2889), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    // A method on the store's type, also looked up by a name from StringTable,
                    // returns the handlers registered for the given routed event. Each handler is
                    // cast back to its delegate type and removed.
                    RoutedEventHandlerInfo[] handlers = (RoutedEventHandlerInfo[])getHandlers.Invoke(handlersStore, new object[] { ButtonBase.ClickEvent });
                    foreach (RoutedEventHandlerInfo aux in handlers)
                        button.Click -= (RoutedEventHandler)aux.Handler;
                    // TouchUp handlers use EventHandler<TouchEventArgs>, so they need their own
                    // lookup and cast.
                    handlers = (RoutedEventHandlerInfo[])getHandlers.Invoke(handlersStore, new object[] { UIElement.TouchUpEvent });
                    foreach (RoutedEventHandlerInfo aux in handlers)
                        button.TouchUp -= (EventHandler<TouchEventArgs>)aux.Handler;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// ActualHeight is read here, after Loaded, so the target margin reflects the laid-out
        /// window.
        /// </summary>
        private void AnimateIn(bool animate)
        {
            // Both the global AppState switch and the per-call flag must be true for the animated
            // entrance. Otherwise the dialog jumps straight to its final margin.
            if (AppState.habilitarAnimacoes && animate){
                DoubleAnimation opacityAnimation = new DoubleAnimation();
                opacityAnimation.From = 0;
                opacityAnimation.To = 1;
                opacityAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                // HoldEnd keeps the overlay at opacity 1 until ReleaseResources clears the
                // animation.
                opacityAnimation.FillBehavior = FillBehavior.HoldEnd;
                this.overlayCanvas.BeginAnimation(UIElement.OpacityProperty, opacityAnimation);

                ThicknessAnimation moveAnimationAlerta = new ThicknessAnimation();
                moveAnimationAlerta.From = new Thickness(0, 0, 0, 0);
                // The top margin is half the window height minus 98. For example, an ActualHeight
                // of 700 gives 350 - 98 = 252.
                moveAnimationAlerta.To = new Thickness(0, (this.ActualHeight / 2 - 98), 0, 0);
                moveAnimationAlerta.Duration = new Duration(TimeSpan.FromMilliseconds(500));
                // An exponential ease-out with exponent 5 puts most of the 500 ms movement at the
                // start, so the box slows as it settles.
                ExponentialEase ee5 = new ExponentialEase();
                ee5.EasingMode = EasingMode.EaseOut;
                ee5.Exponent = 5;
                moveAnimationAlerta.EasingFunction = ee5;
                this.dialogBorder.BeginAnimation(FrameworkElement.MarginProperty, moveAnimationAlerta);
            }
            else
                this.dialogBorder.Margin = new Thickness(0, (this.ActualHeight / 2 - 98), 0, 0);
        }

        /// <summary>
        /// This ends in Close either way. With animations on, Close runs from the storyboard's
        /// Completed event after 300 ms.
        /// </summary>
        private void AnimateOut()
        {
            if (AppState.habilitarAnimacoes)
            {
                DoubleAnimation opacityAnimation = new DoubleAnimation();
                opacityAnimation.To = 0;
                opacityAnimation.From = 1;
                opacityAnimation.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                this.hideStoryboard = new Storyboard();
                // With Stop, the overlay's opacity returns to its base value after the storyboard
                // ends. Close follows immediately through Completed.
                this.hideStoryboard.FillBehavior = FillBehavior.Stop;
                // The animated property path is built from a string taken from StringTable, and
                // the storyboard is applied to overlayCanvas.
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(StringTable.Get(2934), new object[0]));
                this.hideStoryboard.Children.Add(opacityAnimation);
                this.hideStoryboard.Completed += new EventHandler(sbOcultar_Completed);
                this.overlayCanvas.BeginStoryboard(this.hideStoryboard);
            }
            else
                this.Close();
        }

        /// <summary>
        /// This hides Window.Close only for calls made through an AlertWindow reference. The window
        /// ends its dialog loop, or else is closed through the base Close.
        /// </summary>
        public new void Close()
        {
            // Detaching the handler first stops a later Completed from calling Close a second time
            // on this window.
            if (this.hideStoryboard != null)
                this.hideStoryboard.Completed -= new EventHandler(sbOcultar_Completed);

            // Cleanup runs before the window ends in either branch below.
            this.ReleaseResources();

            // IsThreadModal is true whenever any modal loop runs on this thread. Setting
            // DialogResult on a window not shown by ShowDialog throws, so the base Close is the
            // fallback.
            if (ComponentDispatcher.IsThreadModal)
            {
                try
                {
                    this.DialogResult = true;
                }
                catch
                {
                    base.Close();
                }
            }
            else
            {
                base.Close();
            }
        }

        private void ReleaseResources()
        {
            // This stops the content panel's animations, which were started for ItemKind.Aguarde.
            this.contentPanel.StopAnimations();
            // Passing null removes the held animations, so the opacity and margin fall back to
            // their base values.
            this.overlayCanvas.BeginAnimation(UIElement.OpacityProperty, null);
            this.dialogBorder.BeginAnimation(FrameworkElement.MarginProperty, null);
            if (this.hideStoryboard != null)
            {
                this.hideStoryboard.Completed -= new EventHandler(sbOcultar_Completed);
                this.hideStoryboard.Stop();
                // Stopping and removing the storyboard from overlayCanvas releases its clock
                // before the reference is dropped.
                this.hideStoryboard.Remove(this.overlayCanvas);
                this.hideStoryboard = null;
            }

            IEnumerator enumerator = this.buttonsPanel.Children.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    // Every child of buttonsPanel must be a Button, or this cast throws.
                    Button b = (Button)enumerator.Current;
                    this.RemoveHandlers(b);
                }
            }
            finally
            {
                // The finally block disposes the enumerator when it implements IDisposable, as a
                // foreach loop would.
                IDisposable disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // This forces a full collection, waits for finalizers, then collects again to reclaim
            // what those finalizers released. All of it runs synchronously on the calling UI
            // thread.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
