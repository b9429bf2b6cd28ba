/*
 * Shows a settings overlay above an owner window, where the user toggles five boolean options kept
 * in PelveVik.Properties.Settings.Default. The constructor fills the checkboxes from those
 * settings, and ShowOver places the window over its owner and animates the panel in. Confirming
 * saves and logs the values, shows an alert and closes the window. This happens on a click or
 * touch, or on Escape when neither button has focus. Cancelling fades out and closes without
 * saving. Every close ends in HidePanel, which unhooks the fade-out storyboard, clears animations
 * and handlers, and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Microsoft.VisualBasic.Devices;
using System.Windows.Interop;

namespace AlertDialogs
{
    /// <summary>
    /// Interaction logic for SettingsOverlay.xaml
    /// </summary>
    public partial class SettingsOverlay : Window
    {
        /// <summary>
        /// Holds the fade-out storyboard only between AnimateOut and ReleaseAnimations; otherwise
        /// it is null, which HidePanel and ReleaseAnimations test before touching it.
        /// </summary>
        Storyboard sbOcultar;

        public SettingsOverlay()
        {
            InitializeComponent();

            //Setando os checkboxes com valor da aplicação
            AnimationsCheck.IsChecked = PelveVik.Properties.Settings.Default.utilizarAnimacoes;
            FinishReportCheck.IsChecked = PelveVik.Properties.Settings.Default.mostrarRelatorioFinalizacao;
            FullScreenCheck.IsChecked = PelveVik.Properties.Settings.Default.abrirEmTelaCheia;
            BackgroundCheck.IsChecked = PelveVik.Properties.Settings.Default.utilizarBackground;
            ReportCheck.IsChecked = PelveVik.Properties.Settings.Default.mostrarRelatorio;
            //Informações do computador
            try
            {
                // If reading the OS information throws, the catch swallows it and the animation
                // box keeps its stored value and stays editable.
                ComputerInfo computer = new ComputerInfo();
                // OSFullName is matched ignoring case, and any major version below 6 also
                // counts. On a match the animation box is forced on and locked, so SaveOptions
                // always stores true for it.
                switch (computer.OSFullName.IndexOf("windows 7", StringComparison.OrdinalIgnoreCase) >= 0 || Environment.OSVersion.Version.Major < 6)
                {
                    case true:
                        // Hit testing is turned off so mouse and touch cannot toggle the box, and
                        // the value loaded from settings above is overridden with true.
                        AnimationsCheck.IsHitTestVisible = false;
                        AnimationsCheck.IsChecked = true;
                        AnimationsCheck.ToolTip = "Opção indisponível neste computador.";
                        break;
                    default: break;
                }
            }
            catch
            {
            }
        }

        private void This_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape confirms, so it saves instead of cancelling, unless focus is on Confirm or
            // Cancel, in which case the key is ignored.
            switch (e.Key == Key.Escape)
            {
                case true:
                    switch (ConfirmButton.IsFocused || CancelButton.IsFocused)
                    {
                        case true:
                            return;
                        default:
                            SaveOptions();
                            break;
                    }
                    break;
                default: break;
            }
        }

        private void sbOcultar_Completed(object sender, EventArgs e)
        {
            HidePanel();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            SaveOptions();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            CloseOptions();
        }

        /// <summary>
        /// The touch handlers do the same as the click handlers for the same buttons.
        /// </summary>
        private void btnConfirmar_TouchUp(object sender, TouchEventArgs e)
        {
            SaveOptions();
        }

        private void btnCancelar_TouchUp(object sender, TouchEventArgs e)
        {
            CloseOptions();
        }

        //Exibir janela
        public void ShowOver(Window Owner)
        {
            // Only Left and Top are copied, so the overlay's top-left corner lines up with the
            // owner's.
            this.Owner = Owner;
            this.Left = Owner.Left;
            this.Top = Owner.Top;
            this.Show();
            // AnimateIn computes the panel's target margin from ActualHeight, which stays 0 until
            // the window has been shown and laid out.
            AnimateIn();
            this.Focus();
        }

        //Ocultar janela
        public void FadeOutPanel()
        {
            // The panel disappears at once, so only the canvas opacity fades during AnimateOut.
            PanelBorder.Visibility = Visibility.Hidden;
            AnimateOut();
        }

        //Gravar opções
        private void SaveOptions()
        {
            //Gravar opção de animação
            PelveVik.Properties.Settings.Default.utilizarAnimacoes = AnimationsCheck.IsChecked.Value;
            //Gravar opção de exibição de relatório de finalização
            PelveVik.Properties.Settings.Default.mostrarRelatorioFinalizacao = FinishReportCheck.IsChecked.Value;
            //Gravar opção de tela cheia
            PelveVik.Properties.Settings.Default.abrirEmTelaCheia = FullScreenCheck.IsChecked.Value;
            //Gravar opção de utilizar background
            PelveVik.Properties.Settings.Default.utilizarBackground = BackgroundCheck.IsChecked.Value;
            //Gravar opção de mostrar relatório ao ensaio ser encerrado manualmente
            PelveVik.Properties.Settings.Default.mostrarRelatorio = ReportCheck.IsChecked.Value;
            //Registrar alterações
            PelveVik.Properties.Settings.Default.Save();
            #region Logging
            // The log text has one line per setting, read back after Save; any failure while
            // building or writing it is swallowed so closing still goes ahead.
            try
            { 
                StringBuilder sb = new StringBuilder();
                sb.Append("Utilizar animações? ");
                sb.Append(PelveVik.Properties.Settings.Default.utilizarAnimacoes.ToString());
                sb.Append("\r\nMostrar relatórios ao término do ensaio? ");
                sb.Append(PelveVik.Properties.Settings.Default.mostrarRelatorioFinalizacao.ToString());
                sb.Append("\r\nAbrir em tela cheia? ");
                sb.Append(PelveVik.Properties.Settings.Default.abrirEmTelaCheia.ToString());
                sb.Append("\r\nUtilizar background? ");
                sb.Append(PelveVik.Properties.Settings.Default.utilizarBackground.ToString());
                sb.Append("\r\nMostrar relatórios ao término do ensaio a pedido? ");
                sb.Append(PelveVik.Properties.Settings.Default.mostrarRelatorio.ToString());
                Log.EscreverLog(new object[] { "Opcoes_OpcoesAlteradas", sb.ToString() });
            }
            catch { }
            #endregion
            // The overlay is hidden before the alert, and the alert is given the owner window, not
            // this one; Activate then hands focus back to the owner. HidePanel closes directly, so
            // no fade-out runs on the save path.
            this.Hide();
            AlertWindow.ShowAlert(this.Owner, "Opções modificadas!", "", ItemKind.Informacao, StatusKind.Ok, false);
            this.Owner.Activate();
            HidePanel();
        }

        //Fechar a tela
        private void CloseOptions()
        {
            // Nothing is written to settings here, so checkbox changes are dropped when the window
            // closes.
            FadeOutPanel();
        }

        //Remover handlers
        private void RemoveButtonHandlers(Button button)
        {
            try
            {
                // Reads a non-public static UIElement property through reflection. Any failure
                // here is caught and ignored, including a missing property or a null result from
                // GetProperty or GetMethod.
                object handlersStore = typeof(UIElement).GetProperty("_globalStyleClassHandlers", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(button, null);
                if (handlersStore != null)
                {
                    System.Reflection.MethodInfo getHandlers = handlersStore.GetType().GetMethod("GetRoutedEventHandlers", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    // Each handler the store lists for Click, and then for TouchUp, is removed
                    // from this button instance.
                    foreach (RoutedEventHandlerInfo targetBtnHandlerCP in (RoutedEventHandlerInfo[])getHandlers.Invoke(handlersStore, new object[] { Button.ClickEvent }))
                    {
                        button.RemoveHandler(Button.ClickEvent, targetBtnHandlerCP.Handler);
                    }
                    foreach (RoutedEventHandlerInfo targetBtnHandlerCP in (RoutedEventHandlerInfo[])getHandlers.Invoke(handlersStore, new object[] { UIElement.TouchUpEvent }))
                    {
                        button.RemoveHandler(UIElement.TouchUpEvent, targetBtnHandlerCP.Handler);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //Exibe janela de opções com animação
        private void AnimateIn()
        {
            // The branch is chosen by AppState.habilitarAnimacoes, not by the utilizarAnimacoes
            // box edited in this window.
            switch (AppState.habilitarAnimacoes)
            {
                case true:
                    DoubleAnimation daJanela = new DoubleAnimation();
                    daJanela.From = 0.0;
                    daJanela.To = 1.0;
                    daJanela.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                    daJanela.FillBehavior = FillBehavior.HoldEnd;
                    // The canvas fades from 0 to 1 over 300 ms; HoldEnd keeps it at 1 until
                    // ReleaseAnimations clears the animation.
                    OverlayCanvas.BeginAnimation(Window.OpacityProperty, daJanela);

                    ThicknessAnimation taBordaInterna = new ThicknessAnimation();
                    taBordaInterna.From = new Thickness(0, 400, 0, 0);
                    // For example, with ActualHeight 600 the panel's top margin slides from 400 to
                    // 294 under an exponential ease-out with exponent 2.
                    taBordaInterna.To = new Thickness(0, ((this.ActualHeight / 2) - 6), 0, 0);
                    taBordaInterna.Duration = new Duration(TimeSpan.FromMilliseconds(300));
                    ExponentialEase eBordaInterna = new ExponentialEase();
                    eBordaInterna.EasingMode = EasingMode.EaseOut;
                    eBordaInterna.Exponent = 2;
                    taBordaInterna.EasingFunction = eBordaInterna;
                    PanelBorder.BeginAnimation(FrameworkElement.MarginProperty, taBordaInterna);
                    break;
                default:
                    // With animations off, the margin jumps straight to the same end value.
                    PanelBorder.Margin = new Thickness(0, ((this.ActualHeight / 2) - 6), 0, 0);
                    break;
            }
        }

        //Oculta janela de opções com animação
        private void AnimateOut()
        {
            switch (AppState.habilitarAnimacoes)
            {
                case true:
                    DoubleAnimation daJanela = new DoubleAnimation();
                    daJanela.From = 1.0;
                    daJanela.To = 0.0;
                    daJanela.Duration = new Duration(TimeSpan.FromMilliseconds(200));
                    // The storyboard is kept in the field so HidePanel and ReleaseAnimations can
                    // detach its Completed handler and remove it.
                    sbOcultar = new Storyboard();
                    sbOcultar.FillBehavior = FillBehavior.HoldEnd;
                    Storyboard.SetTargetProperty(daJanela, new PropertyPath(Window.OpacityProperty));
                    sbOcultar.Children.Add(daJanela);
                    // When the 200 ms fade ends, sbOcultar_Completed runs HidePanel, which closes
                    // the window.
                    sbOcultar.Completed += new EventHandler(sbOcultar_Completed);
                    OverlayCanvas.BeginStoryboard(sbOcultar);
                    break;
                default:
                    HidePanel();
                    break;
            }
        }

        public void HidePanel()
        {
            //Cancelar animações e remover elementos colocados por elas

            if (sbOcultar != null)
            {
                // A new delegate built from the same method and target counts as equal, so this
                // removes the handler that AnimateOut added.
                sbOcultar.Completed -= new EventHandler(sbOcultar_Completed);
            }
            ReleaseAnimations();
            this.Close();
        }

        private void ReleaseAnimations()
        {
            // Passing null to BeginAnimation removes the running animation, so opacity and margin
            // return to their base values.
            OverlayCanvas.BeginAnimation(Window.OpacityProperty, null);
            PanelBorder.BeginAnimation(FrameworkElement.MarginProperty, null);
            if (sbOcultar != null)
            {
                sbOcultar.Completed -= new EventHandler(sbOcultar_Completed);
                // Removes the storyboard's clocks, in general and then for OverlayCanvas, before
                // the field is cleared.
                sbOcultar.Remove();
                sbOcultar.Remove(OverlayCanvas);
                sbOcultar = null;
            }
            // Detaches the Escape handler so no KeyUp can reach SaveOptions while the window is
            // closing.
            this.KeyUp -= new KeyEventHandler(This_KeyUp);
            // The foreach casts each child to Button, so ButtonPanel may contain only Buttons.
            foreach (Button childButton in ButtonPanel.Children)
            {
                RemoveButtonHandlers(childButton);
            }
        }
    }
}
