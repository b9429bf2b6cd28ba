/*
 * Shows a modal dialog the size of its owner, in which the user picks one revelation location from
 * AppState.locaisRevelacao and then presses continue or cancel. Show creates the window, fills a
 * radio-button group through BuildRevelationOptions and blocks in ShowDialog. Each checked radio
 * button writes its RevelationLocation into AppState.localRevelacao. The button handlers set the
 * static result and call the hiding Close, which collapses the border and runs AnimateOut. When
 * the fade completes, or at once if animations are off, Hide clears the animations and button
 * handlers and ends the dialog. The window and its result are held in static fields, so only one
 * dialog is tracked at a time.
 */
namespace AlertDialogs {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    
    
    /// <summary>
    /// Alerta.xaml
    /// </summary>
    public partial class AlertWindow2 : System.Windows.Window {
        
        /// <summary>
        /// _sb
        /// </summary>
        private System.Windows.Media.Animation.Storyboard hideStoryboard;

        /// <summary>
        /// _alerta
        /// </summary>
        private static AlertWindow2 _alerta;

        /// <summary>
        /// _resultado
        /// </summary>
        private static LevelKind _resultadoAlerta;
        
        /// <summary>
        /// Loads the XAML-defined elements that the code below uses: optionsPanel, buttonsPanel,
        /// alertBorder and overlayCanvas.
        /// </summary>
        public AlertWindow2() {
            InitializeComponent();
        }
        
        /// <summary>
        /// sb_Completed
        /// </summary>
        private void sbOcultar_Completed(object sender, System.EventArgs e) {
            // Runs when the fade-out storyboard finishes, so the window ends only after the
            // overlay has reached zero opacity.
            this.Hide();
        }
        
        /// <summary>
        /// btnContinuar_Click
        /// </summary>
        private void btnContinuar_Click(object sender, System.Windows.RoutedEventArgs e) {
            // Records the choice before the fade starts; Show reads it only after ShowDialog
            // returns.
            _resultadoAlerta = LevelKind.AlertaResultado_Continuar;
            // Because _alerta is typed as AlertWindow2, this calls the hiding Close declared
            // below, not Window.Close.
            _alerta.Close();
        }
        
        /// <summary>
        /// btnCancelar_Click
        /// </summary>
        private void btnCancelar_Click(object sender, System.Windows.RoutedEventArgs e) {
            _resultadoAlerta = LevelKind.AlertaResultado_Cancelar;
            _alerta.Close();
        }
        
        /// <summary>
        /// btnContinuar_TouchUp
        /// </summary>
        private void btnContinuar_TouchUp(object sender, System.Windows.Input.TouchEventArgs e) {
            // Touch counterpart of btnContinuar_Click, giving the same result.
            _resultadoAlerta = LevelKind.AlertaResultado_Continuar;
            _alerta.Close();
        }
        
        /// <summary>
        /// btnCancelar_TouchUp
        /// </summary>
        private void btnCancelar_TouchUp(object sender, System.Windows.Input.TouchEventArgs e) {
            // Touch counterpart of btnCancelar_Click, giving the same result.
            _resultadoAlerta = LevelKind.AlertaResultado_Cancelar;
            _alerta.Close();
        }
        
        /// <summary>
        /// ShowAlertaLocalRevelacao
        /// </summary>
        public static LevelKind Show(System.Windows.Window owner, string systemCode) {
            // Sizing to the owner's ActualWidth and ActualHeight makes the dialog cover the owner,
            // so the owner must already be laid out; before layout both values are 0.
            _alerta = new AlertWindow2();
            _alerta.Width = owner.ActualWidth;
            _alerta.Height = owner.ActualHeight;
            _alerta.Owner = owner;
            // The options and the entry animation are set up before ShowDialog, so they are in
            // place when the window first appears.
            _alerta.BuildRevelationOptions(systemCode);
            // If the window closes without a button press, the result is Cancelar.
            _resultadoAlerta = LevelKind.AlertaResultado_Cancelar;
            _alerta.ShowDialog();
            // ShowDialog blocks until Hide sets DialogResult or closes the window, so the result
            // is the last button pressed, or Cancelar.
            return (_resultadoAlerta);
        }
        
        /// <summary>
        /// CriarEscolhaLocalRevelacao
        /// </summary>
        private void BuildRevelationOptions(string systemCode) {
            System.Collections.Generic.List<RevelationLocation> locaisRevelacao;
            // The system code picks the filter: the matching code lists professional locations,
            // and any other value lists photo-book locations.
            if (string.Equals(systemCode, StringTable.Get(2563))) {
                locaisRevelacao = AppState.locaisRevelacao.Where((RevelationLocation e) => e.isProfissional).ToList();
            }
            else {
                locaisRevelacao = AppState.locaisRevelacao.Where((RevelationLocation e) => e.isFotoLivro).ToList();
            }
            // Each location becomes one radio button in a shared group, so checking one unchecks
            // the rest; the location itself is kept in Tag for rb_Checked.
            foreach (RevelationLocation local in locaisRevelacao) {
                System.Windows.Controls.RadioButton rb = new System.Windows.Controls.RadioButton();
                rb.GroupName = StringTable.Get(2588);
                rb.Foreground = System.Windows.Application.Current.Resources[StringTable.Get(2601)] as global::System.Windows.Media.SolidColorBrush;
                rb.Background = System.Windows.Application.Current.Resources[StringTable.Get(2646)] as global::System.Windows.Media.SolidColorBrush;
                rb.BorderBrush = System.Windows.Application.Current.Resources[StringTable.Get(2677)] as global::System.Windows.Media.SolidColorBrush;
                rb.Content = local.descricao;
                rb.Margin = new System.Windows.Thickness(80, 30, 120, 100);
                // This is subscribed before IsChecked is set below, so a preselected button
                // already fires rb_Checked and fills AppState.localRevelacao.
                rb.Checked += rb_Checked;
                // A new ResourceDictionary is loaded from the relative URI for every button and
                // the style is looked up by key; a missing key leaves Style null.
                rb.Style = new System.Windows.ResourceDictionary { Source = new System.Uri(StringTable.Get(2714), System.UriKind.Relative) }[StringTable.Get(2821)] as System.Windows.Style;
                rb.Width = 200;
                rb.Tag = local;
                // Preselects the button whose location id equals the saved setting.
                if (global::PelveVik.Properties.Settings.Default.idEmpresaLocalRevelacao == local.idEmpresaLocalRevelacao) {
                    rb.IsChecked = true;
                }
                optionsPanel.Children.Add(rb);
            }
            // With no saved location (setting 0 or less), the first button is checked. A saved id
            // that matches no listed location leaves every button unchecked, and
            // AppState.localRevelacao keeps its earlier value.
            if (global::PelveVik.Properties.Settings.Default.idEmpresaLocalRevelacao <= 0 && optionsPanel.Children.Count > 0) {
                optionsPanel.Children.OfType<System.Windows.Controls.RadioButton>().ElementAt(0).IsChecked = true;
            }
            this.AnimateIn();
        }
        
        /// <summary>
        /// rb_Checked
        /// </summary>
        private void rb_Checked(object sender, System.Windows.RoutedEventArgs e) {
            // Tag holds the RevelationLocation stored in BuildRevelationOptions; the as cast gives
            // null for anything else.
            AppState.localRevelacao = (((System.Windows.Controls.RadioButton)(sender))).Tag as RevelationLocation;
        }
        
        /// <summary>
        /// ocultarAlertaLocalRevelacao
        /// </summary>
        public new void Close() {
            // Collapsing the border hides the options at once, and only the overlay then fades.
            // Because new hides Window.Close, this runs only when it is called through an
            // AlertWindow2 reference.
            alertBorder.Visibility = System.Windows.Visibility.Collapsed;
            this.AnimateOut();
        }
        
        /// <summary>
        /// TratarBtnsAlerta
        /// </summary>
        private void ClearButtonHandlers(System.Windows.Controls.Button button) {
            // Reads UIElement's non-public handler store by reflection, asks it for the Click and
            // TouchUp handler lists, and unsubscribes each entry. Any exception along the way,
            // such as a missing member or a handler of another delegate type, is swallowed, and
            // the remaining handlers stay attached.
            try {
                object handlersStore = typeof(System.Windows.UIElement).GetProperty(StringTable.Get(2852), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(button, null);
                if ((handlersStore != null)) {
                    System.Reflection.MethodInfo getHandlers = handlersStore.GetType().GetMethod(StringTable.Get(2889), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    // The casts assume that Click handlers are RoutedEventHandler and TouchUp
                    // handlers are EventHandler<TouchEventArgs>.
                    foreach (System.Windows.RoutedEventHandlerInfo eventHandlerInfo in ((System.Windows.RoutedEventHandlerInfo[])(getHandlers.Invoke(handlersStore, new object[] {
                                System.Windows.Controls.Primitives.ButtonBase.ClickEvent }))))
                    {
                        button.Click -= ((System.Windows.RoutedEventHandler)(eventHandlerInfo.Handler));
                    }
                    foreach (System.Windows.RoutedEventHandlerInfo eventHandlerInfo in ((System.Windows.RoutedEventHandlerInfo[])(getHandlers.Invoke(handlersStore, new object[] {
                                System.Windows.UIElement.TouchUpEvent }))))
                    {
                        button.TouchUp -= ((System.EventHandler<System.Windows.Input.TouchEventArgs>)(eventHandlerInfo.Handler));
                    }
                }
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// ShowAlertaLocalRevelacao
        /// </summary>
        private void AnimateIn() {
            // With animations on, the overlay fades in over 750 ms while the border slides in over
            // 800 ms with a steep ease-out. The slide starts from a left margin of -700 and ends
            // at its resting margin.
            if (AppState.habilitarAnimacoes) {
                DoubleAnimation opacityIncrement = new DoubleAnimation();
                opacityIncrement.From = 0;
                opacityIncrement.To = 1;
                opacityIncrement.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(750));
                // HoldEnd keeps the opacity at 1 after the fade, until ResetAnimations removes the
                // animation.
                opacityIncrement.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
                overlayCanvas.BeginAnimation(System.Windows.UIElement.OpacityProperty, opacityIncrement);
                ThicknessAnimation thicknessAnimation = new ThicknessAnimation();
                thicknessAnimation.From = new System.Windows.Thickness(-700, 0, 730, 0);
                // The top margin centres the border around a 140 px offset. It uses Height, which
                // Show copies from the owner, as ActualHeight is 0 before layout: 768 / 2 - 140 = 244.
                thicknessAnimation.To = new System.Windows.Thickness(80, this.Height / 2 - 140, 120, 0);
                thicknessAnimation.Duration = new System.Windows.Duration(System.TimeSpan.FromMilliseconds(800));
                System.Windows.Media.Animation.ExponentialEase easing = new System.Windows.Media.Animation.ExponentialEase();
                easing.EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut;
                easing.Exponent = 5;
                thicknessAnimation.EasingFunction = easing;
                alertBorder.BeginAnimation(System.Windows.FrameworkElement.MarginProperty, thicknessAnimation);
                return;
            }
            // Uses the same resting margin as the animation's To value, so both paths end in the
            // same layout.
            alertBorder.Margin = new System.Windows.Thickness(+80, this.Height / 2 - 140, 120, 0);
        }
        
        /// <summary>
        /// HideAlertaLocalRevelacao
        /// </summary>
        private void AnimateOut() {
            // The 285 ms fade runs on overlayCanvas, and its Completed event leads to Hide; with
            // animations off, Hide runs straight away.
            if (AppState.habilitarAnimacoes) {
                DoubleAnimation opacityDecrement = new DoubleAnimation();
                opacityDecrement.To = 0;
                opacityDecrement.From = 1;
                opacityDecrement.Duration = new System.Windows.Duration(TimeSpan.FromMilliseconds(285));
                hideStoryboard = new Storyboard();
                hideStoryboard.FillBehavior = System.Windows.Media.Animation.FillBehavior.HoldEnd;
                // With no explicit target, the property path is resolved against overlayCanvas,
                // the element that begins the storyboard.
                Storyboard.SetTargetProperty(opacityDecrement, new System.Windows.PropertyPath(StringTable.Get(2934)));
                hideStoryboard.Children.Add(opacityDecrement);
                // The storyboard is kept in the hideStoryboard field so that Hide and
                // ResetAnimations can unsubscribe and remove it.
                hideStoryboard.Completed += sbOcultar_Completed;
                overlayCanvas.BeginStoryboard(hideStoryboard);
                return;
            } else {
                this.Hide();
            }
        }
        
        /// <summary>
        /// Detaches the completion handler first so it cannot reach Hide again, then resets the
        /// animations and handlers. With mostrarAlertaEdicao on, setting DialogResult closes a
        /// window shown by ShowDialog; if the window was not shown that way it throws, and the code
        /// falls back to Window.Close.
        /// </summary>
        public new void Hide() {
            if ((hideStoryboard != null)) {
                hideStoryboard.Completed -= sbOcultar_Completed;
            }
            this.ResetAnimations();
            if (PelveVik.Properties.Settings.Default.mostrarAlertaEdicao) {
                try {
                    _alerta.DialogResult = false;
                }
                catch {
                    ((System.Windows.Window)_alerta).Close();
                }
            }
            else {
                ((System.Windows.Window)_alerta).Close();
            }
        }

        private void ResetAnimations()
        {
            // Passing null removes the running animations, so opacity and margin return to their
            // base values.
            overlayCanvas.BeginAnimation(System.Windows.UIElement.OpacityProperty, null);
            alertBorder.BeginAnimation(System.Windows.FrameworkElement.MarginProperty, null);
            if ((hideStoryboard != null)) {
                hideStoryboard.Completed -= sbOcultar_Completed;
                // The storyboard is removed from overlayCanvas and the field is cleared, so later
                // calls skip this block.
                hideStoryboard.Remove();
                hideStoryboard.Remove(overlayCanvas);
                hideStoryboard = null;
            }
            // Every button in buttonsPanel is handed to ClearButtonHandlers; where removal
            // succeeds, later presses raise nothing.
            foreach (System.Windows.Controls.Button button in buttonsPanel.Children.OfType<System.Windows.Controls.Button>()) {
                this.ClearButtonHandlers(button);
            }
            // Forces a full collection, waits for finalizers, then collects again so that objects
            // released by those finalizers are reclaimed as well.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
