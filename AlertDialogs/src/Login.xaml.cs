/*
 * Runs a login window with two panels that swap places: one for signing in, one for asking for
 * password recovery by e-mail or CPF. On load it fills the username and password from encrypted
 * user settings when both are stored. Login and EsqueceuSenha follow the same steps: check the
 * input, insert a small progress control, hide the submit button, disable the other inputs, and
 * build a Resultado on a worker thread. Continuations on the UI synchronization context then
 * restore the controls and act on the result. A successful login saves the credentials, and
 * ProximaTela then opens MainWindow and closes this window, whose Closed handler detaches events
 * and animations.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace AlertDialogs
{
    /// <summary>
    /// Lógica interna para Login.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        private const int MARGIN_ANIMACAO = 350;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="LoginWindow"/>.
        /// </summary>
        public LoginWindow()
        {
            // InitializeComponent must run first because CarregarLogo reads LogoImage and may
            // clear LayoutGrid, and those elements exist only after the XAML has been loaded.
            this.InitializeComponent();
            this.CarregarLogo();
        }
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The key comes from GetPasswordDefault(GradeKind.RIJNDAEL), the same call Login uses
            // before Rijndael.Encrypt. If the kind changed here alone, stored values would be
            // decrypted with a different key from the one that stored them.
            string password = AppState.GetPasswordDefault(GradeKind.RIJNDAEL);
            if (AppState.habilitarAnimacoes)
            {
                AnimationHelper.animarLoad(LayoutGrid, 0, 0.5, null);
                AnimationHelper.animarLoad(LoginPanel, 0, 0.5, null);
            }

            // Both fields are prefilled only when the stored username and password are both
            // non-empty. Login stores a null password when the remember box is unchecked, so after
            // such a login the boxes stay empty and focus goes to UsernameBox.
            if (!string.IsNullOrEmpty(PelveVik.Properties.Settings.Default.Usuario))
            {
                if (!string.IsNullOrEmpty(PelveVik.Properties.Settings.Default.Senha))
                {
                    try
                    {
                        UsernameBox.Text = Rijndael.Decrypt(PelveVik.Properties.Settings.Default.Usuario, password);
                        PasswordBox.Password = Rijndael.Decrypt(PelveVik.Properties.Settings.Default.Senha, password);
                        // A stored password exists only if the box was checked at the last
                        // successful login, so the checkbox is restored to checked. Focusing the
                        // button lets Enter press it directly.
                        RememberPasswordCheckBox.IsChecked = true;
                        this.LoginButton.Focus();
                    }
                    catch (Exception erro)
                    {
                        // If a decrypt throws, the error is reported and no focus call runs. Any
                        // field assigned before the failure keeps its value: for example, the
                        // username stays filled when only the password fails to decrypt.
                        Methods.mensagem_erro("PelveVik - Erro ao decodificar login e senha.", erro);
                    }
                }
                else
                {
                    this.UsernameBox.Focus();
                }
            }
            else
            {
                this.UsernameBox.Focus();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Closed is where every event handler and animation of this window gets released,
            // because This_Unloaded is called only from here.
            this.This_Unloaded();
        }

        private void This_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // A focused button already raises Click for Enter, so handling the key here too
                // would submit twice. Enter on the location panel does nothing, and neither does
                // Enter while a request runs, when its button is hidden.
                if (LoginButton.IsFocused || SendButton.IsFocused || SelectLocationButton.IsFocused)
                    return;

                else if (LoginPanel.Visibility == Visibility.Visible && LoginButton.Visibility == Visibility.Visible)
                {
                    this.Login();
                }
                else if (RecoveryPanel.Visibility == Visibility.Visible && SendButton.Visibility == Visibility.Visible)
                {
                    this.EsqueceuSenha();
                }
            }

        }

        private void txtUsuario_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The handler expects a TextBox sender. The hint overlay hides as soon as any text
            // exists and shows again when the box is emptied.
            if (!string.IsNullOrEmpty((sender as TextBox).Text))
            {
                UsernameHint.Visibility = Visibility.Hidden;
            }
            else
            {
                UsernameHint.Visibility = Visibility.Visible;
            }
        }

        private void txtSenha_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // PasswordBox has no TextChanged event, so PasswordChanged drives the same hint logic
            // for the password field.
            if (!string.IsNullOrEmpty((sender as PasswordBox).Password))
            {
                PasswordHint.Visibility = Visibility.Hidden;
            }
            else
            {
                PasswordHint.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Método que chama o método para controle de foco e alteração da label TextBlock
        /// </summary>
        /// <param name="sender">Objeto que acionou o método</param>
        /// <param name="e">Objeto args relacionado ao controle foco</param>
        private void Txt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Txt_GotFocus and Txt_LostFocus share ChangeFocus, which tells gaining from losing
            // focus by e.RoutedEvent. Any control other than UsernameBox or EmailBox, such as
            // PasswordBox, is drawn with DefaultFocusPath.
            Control control = sender as Control;

            if (control is TextBox && control == UsernameBox)
            {
                ChangeFocus(control, UsernameFocusPath, e);
            }
            else if (control is TextBox && control == EmailBox)
            {
                ChangeFocus(control, EmailFocusPath, e);
            }
            else
            {
                ChangeFocus(control, DefaultFocusPath, e);
            }
        }

        /// <summary>
        /// Método que chama o método para controle de foco e alteração da label TextBlock
        /// </summary>
        /// <param name="sender">Objeto que acionou o método</param>
        /// <param name="e">Objeto args relacionado ao controle foco</param>
        private void Txt_LostFocus(object sender, RoutedEventArgs e)
        {
            // The branching matches Txt_GotFocus exactly; the colour chosen differs only because
            // ChangeFocus reads LostFocusEvent from e.
            Control control = sender as Control;

            if (control is TextBox && control == UsernameBox)
            {
                ChangeFocus(control, UsernameFocusPath, e);
            }
            else if (control is TextBox && control == EmailBox)
            {
                ChangeFocus(control, EmailFocusPath, e);
            }
            else
            {
                ChangeFocus(control, DefaultFocusPath, e);
            }
        }

        /// <summary>
        /// Método que chama o método para alteração do sublinhado da label TextBlock
        /// </summary>
        /// <param name="sender">Objeto que acionou o método</param>
        /// <param name="e">Objeto args relacionado ao controle foco</param>
        private void Lbl_MouseEnter(object sender, MouseEventArgs e)
        {
            // MouseEnter and MouseLeave both go to alterarFocoLabel, which reads the routed event
            // to decide whether to add or clear the underline.
            alterarFocoLabel(sender as TextBlock, e);
        }

        /// <summary>
        /// Método que chama o método para alteração do sublinhado da label TextBlock
        /// </summary>
        /// <param name="sender">Objeto que acionou o método</param>
        /// <param name="e">Objeto args relacionado ao controle foco</param>
        private void Lbl_MouseLeave(object sender, MouseEventArgs e)
        {
            alterarFocoLabel(sender as TextBlock, e);
        }

        private void btnEntrar_Click(object sender, RoutedEventArgs e)
        {
            this.Login();
        }

        private void btnEntrar_TouchUp(object sender, TouchEventArgs e)
        {
            this.Login();
        }

        private void lblCadastro_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The registration page is opened by appending the Rijndael.Criptografar output of a
            // where-clause string to a base address. Of the values in that clause, only
            // AppState.idEmpresa is filled in.
            StringBuilder query = new StringBuilder("https://cadastro.example/cadastro/");
            StringBuilder valores = new StringBuilder();

            valores.Append(" where idempresa = ");
            valores.Append(AppState.idEmpresa.ToString());
            valores.Append("and logindousuario = ");
            valores.Append("and senha = ");

            query.Append(Rijndael.Criptografar(valores.ToString()));

            try
            {
                // If Process.Start throws, for example because no handler can open the address, an
                // error alert is shown instead.
                Process.Start(query.ToString());
            }
            catch
            {
                AlertWindow.ShowAlert(this, "Erro ao abrir navegador.", "PelveVik - Login de Usuário", ItemKind.Erro, StatusKind.Ok, false);

            }
            query.Clear();

        }
        private void lblEsqueceuSenha_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With animations on, AnimationHelper moves from LoginPanel to RecoveryPanel.
            // Otherwise the swap is done by setting visibility directly. LembrouSenha performs the
            // reverse swap.
            if (AppState.habilitarAnimacoes)
            {
                AnimationHelper.animacaoFadeOut(this.LoginPanel, this.RecoveryPanel, 0, 0.5);
            }
            else
            {
                this.LoginPanel.Visibility = Visibility.Hidden;
                this.RecoveryPanel.Visibility = Visibility.Visible;
            }
        }

        private void txtEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same hint logic as the username box: EmailHint hides while EmailBox has text,
            // whether it holds an e-mail or a CPF.
            if (!string.IsNullOrEmpty((sender as TextBox).Text))
            {
                EmailHint.Visibility = Visibility.Hidden;
            }
            else
            {
                EmailHint.Visibility = Visibility.Visible;
            }
        }

        private void lblLembrouUsuario_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Returns to the login panel without sending anything.
            this.LembrouSenha();
        }

        private void btnEnviar_Click(object sender, RoutedEventArgs e)
        {
            this.EsqueceuSenha();
        }

        private void btnEnviar_TouchUp(object sender, TouchEventArgs e)
        {
            this.EsqueceuSenha();
        }

        private void ckbEmailCpf_Checked(object sender, RoutedEventArgs e)
        {
            // The null check matters because Checked can fire while the XAML is still loading,
            // before EmailHint has been created.
            if (EmailHint != null)
            {
                // Only EmailRadioButton is checked here; any other state is treated as CPF mode,
                // which changes the hint and collapses EmailBorder and EmailFocusPath.
                if (EmailRadioButton.IsChecked == true)
                {
                    EmailHint.Text = "Email:";
                    EmailBorder.Visibility = Visibility.Visible;
                    EmailFocusPath.Visibility = Visibility.Visible;
                }
                else
                {
                    EmailHint.Text = "CPF:";
                    EmailBorder.Visibility = Visibility.Collapsed;
                    EmailFocusPath.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void btnSelecionarLocalRevelacao_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnSelecionarLocalRevelacao_TouchUp(object sender, TouchEventArgs e)
        {
        }

        #region [ Métodos ]
      
        /// <summary>
        /// Método para logar no PelveVik
        /// </summary>
        private void Login()
        {
            // The inputs are copied into locals on the UI thread because the worker lambda runs
            // off that thread and must not read the WPF controls.
            string password = AppState.GetPasswordDefault(GradeKind.RIJNDAEL);
            string usuario = UsernameBox.Text;
            string senha = PasswordBox.Password;

            // When either field is empty, the alert is shown and focus always goes to UsernameBox,
            // even if only the password is missing.
            if (string.IsNullOrEmpty(usuario) || string.IsNullOrEmpty(senha))
            {
                AlertWindow.ShowAlert(this, "Informe o usuário e senha.", "PelveVik - Login de Usuário", ItemKind.Informacao, StatusKind.Ok, false);
                UsernameBox.Focus();
                return;
            }
           
            var indeterminateProgressBar = new FillAnimationControl
            {
                Margin = new Thickness(15, 5, 15, 5),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Width = 20,
                Height = 20,
                Fill = (SolidColorBrush)Application.Current.Resources["CorPrincipal"],
            };

            // Insert at Count - 4 puts the progress control ahead of the last four children of
            // LoginPanel. The panel needs at least four children, or the negative index throws.
            this.LoginPanel.Children.Insert(this.LoginPanel.Children.Count - 4, indeterminateProgressBar);

            // The button is hidden rather than disabled, and HabilitaDesabilitaControles never
            // touches it; This_KeyUp ignores Enter while it is hidden, so a second submit cannot
            // start while the request runs.
            LoginButton.Visibility = Visibility.Hidden;

            HabilitaDesabilitaControles(false);

            // Resultado<Client> is built on a thread-pool thread from the copied credentials. Both
            // continuations below read its Acesso and Retorno.
            Task<Resultado<Client>> tr = Task.Factory.StartNew(() =>
            {
                return new Resultado<Client>(usuario, senha);
            });

            // Login must be called on the UI thread so that FromCurrentSynchronizationContext
            // captures the WPF dispatcher. The inner Dispatcher.Invoke then runs synchronously on
            // that same thread.
            tr.ContinueWith((o) =>
            {
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    if (o.Result.Acesso)
                    {
                        try
                        {
                            // After a successful login the username is always saved encrypted. The
                            // password is saved only when the remember box is checked, and is set
                            // to null otherwise, which makes This_Loaded skip prefilling next
                            // time. Lembrar stores 1 or 0 to match the checkbox.
                            PelveVik.Properties.Settings.Default.Usuario = Rijndael.Encrypt(usuario, password);
                            PelveVik.Properties.Settings.Default.Senha = RememberPasswordCheckBox.IsChecked.Value ? Rijndael.Encrypt(senha, password) : null;
                            PelveVik.Properties.Settings.Default.Lembrar = RememberPasswordCheckBox.IsChecked.Value ? 1 : 0;
                           
                            // An exception from encrypting or saving is caught without any alert,
                            // so the settings can stay unsaved while the login still goes ahead.
                            PelveVik.Properties.Settings.Default.Save();
                        }
                        catch
                        {

                        }
                    }
                }));
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

            // This continuation removes the progress control and restores the button and inputs
            // whatever the outcome. It then either moves to the next screen or shows the Retorno
            // message.
            tr.ContinueWith((o) =>
            {
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    this.LoginPanel.Children.Remove(indeterminateProgressBar);
                    LoginButton.Visibility = Visibility.Visible;

                    HabilitaDesabilitaControles(true);

                    if (o.Result.Acesso)
                    {
                        // ProximaTela may close this window, so nothing after this call should
                        // touch its controls.
                        this.ProximaTela();
                    }
                    else
                    {
                        AlertWindow.ShowAlert(this, o.Result.Retorno, "PelveVik - Login de Usuário", ItemKind.Informacao, StatusKind.Ok, false);
                    }

                }));
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// Método para inicializar aplicação quando windows carregar o xaml 
        /// </summary>
        private void CarregarLogo()
        {
            try
            {
                BitmapImage img;

                //Verifica a logo do usuário, existindo a logo durante o login eu exibo
                if (!string.IsNullOrEmpty(AppState.caminhoLogo) && System.IO.File.Exists(AppState.caminhoLogo))
                {
                    // The image is used only when caminhoLogo is set and the file exists.
                    // BitmapCacheOption.None makes WPF read the image from the file rather than
                    // keep a copy in memory, and Freeze makes the bitmap immutable.
                    img = new BitmapImage();
                    img.BeginInit();
                    img.UriSource = new Uri(AppState.caminhoLogo);
                    img.CacheOption = BitmapCacheOption.None;
                    img.EndInit();
                    img.Freeze();
                    this.LogoImage.Source = img;
                }
                else
                {
                    // When there is no logo file, the company name in the theme colour and the
                    // Lato font takes its place.
                    TextBlock txtBlock = new TextBlock();
                    txtBlock.VerticalAlignment = VerticalAlignment.Center;
                    txtBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    txtBlock.FontSize = 19;
                    txtBlock.TextWrapping = TextWrapping.Wrap;
                    txtBlock.Width = 300;
                    txtBlock.Foreground = Application.Current.Resources["CorPrincipal"] as SolidColorBrush;
                    txtBlock.Text = AppState.empresa.nome;
                    txtBlock.FontFamily = new FontFamily(new Uri("pack://application:,,,/FontesUsadas/Fonts/", UriKind.Absolute), "./#LatoLatin-Medium");
                    // Clear removes everything in LayoutGrid, including LogoImage, so the load
                    // animation in This_Loaded then applies to this text block.
                    this.LayoutGrid.Children.Clear();
                    this.LayoutGrid.Children.Add(txtBlock);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a malformed logo path, is reported, and the window is still
                // constructed.
                Methods.mensagem_erro("PelveVik - Erro ao carregar o XAML!", ex);
            }
        }

        /// <summary>
        /// Método para solicitar a recuperação da senha por e-mail ou CPF
        /// </summary>
        private void EsqueceuSenha()
        {
            // EmailBox holds either an e-mail or a CPF, depending on the radio buttons.
            // tipoRecuperacao tells Resultado which one it is.
            string email = EmailBox.Text;

            if (string.IsNullOrEmpty(email))
            {
                // The message names the missing value. For example, with CpfRadioButton checked it
                // asks for the CPF.
                AlertWindow.ShowAlert(this, string.Concat("Informe o ", CpfRadioButton.IsChecked == true ? "CPF" : "e-mail", " para recuperar a senha."), "PelveVik - Login de Usuário", ItemKind.Informacao, StatusKind.Ok, false);
                EmailBox.Focus();
                return;
            }

            var indeterminateProgressBar = new FillAnimationControl
            {
                Margin = new Thickness(15, 5, 15, 5),
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                Width = 20,
                Height = 20,
                Fill = (SolidColorBrush)Application.Current.Resources["CorPrincipal"],
            };

            // Count - 2 puts the progress control ahead of the last two children of RecoveryPanel.
            // The panel needs at least two children.
            this.RecoveryPanel.Children.Insert(this.RecoveryPanel.Children.Count - 2, indeterminateProgressBar);

            SendButton.Visibility = Visibility.Hidden;

            HabilitaDesabilitaControles(false);

            string tipoRecuperacao = CpfRadioButton.IsChecked == true ? "cpf" : "email";

            Task<Resultado<string>> tr = Task.Factory.StartNew(() =>
            {
                return new Resultado<string>(email, tipoRecuperacao);
            });

            // These continuations already run on the UI synchronization context, so they touch
            // controls directly without Dispatcher.Invoke. This one restores the button and
            // inputs.
            tr.ContinueWith((o) =>
            {
                this.RecoveryPanel.Children.Remove(indeterminateProgressBar);
                SendButton.Visibility = Visibility.Visible;

                HabilitaDesabilitaControles(true);
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

            tr.ContinueWith((o) =>
            {
                // On success the Retorno text is shown as information and the window returns to
                // the login panel; on failure the same text is shown as an error and the recovery
                // panel stays open.
                AlertWindow.ShowAlert(this, o.Result.Retorno, "PelveVik - Login de Usuário", o.Result.Acesso ? ItemKind.Informacao : ItemKind.Erro, StatusKind.Ok, false);

                if (o.Result.Acesso)
                {
                    this.LembrouSenha();
                }
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Método que altera a cor do controle e do seu indicador conforme o foco
        /// </summary>
        /// <param name="control">Controle que recebeu ou perdeu o foco</param>
        /// <param name="path">Indicador do controle</param>
        /// <param name="e">Objeto args relacionado ao controle foco</param>
        private void ChangeFocus(Control control, Path path, RoutedEventArgs e)
        {
            // GotFocus paints the indicator and the border with CorPrincipal; every other event,
            // in practice LostFocus, paints them with Cor2.
            if (e.RoutedEvent == UIElement.GotFocusEvent)
            {
                path.Stroke = Application.Current.Resources["CorPrincipal"] as SolidColorBrush;
                if (path == EmailFocusPath)
                {
                    // The chained assignment sets EmailBorder.BorderBrush first and then gives the
                    // same brush to EmailBorderFocusPath.Stroke, so the extra email frame follows
                    // the focus colour.
                    EmailBorderFocusPath.Stroke = EmailBorder.BorderBrush = Application.Current.Resources["CorPrincipal"] as SolidColorBrush;
                }
                control.BorderBrush = Application.Current.Resources["CorPrincipal"] as SolidColorBrush;
            }
            else
            {
                control.BorderBrush = Application.Current.Resources["Cor2"] as SolidColorBrush;
                path.Stroke = Application.Current.Resources["Cor2"] as SolidColorBrush;
                if (path == EmailFocusPath)
                {
                    EmailBorderFocusPath.Stroke = EmailBorder.BorderBrush = Application.Current.Resources["Cor2"] as SolidColorBrush;
                }
            }
        }

        /// <summary>
        /// Método que sublinha a label ao passar o mouse e remove o sublinhado ao sair
        /// </summary>
        /// <param name="campo">Label TextBlock</param>
        /// <param name="evento">Objeto args relacionado ao mouse</param>
        private void alterarFocoLabel(TextBlock campo, MouseEventArgs evento)
        {
            if (evento.RoutedEvent == UIElement.MouseEnterEvent)
            {
                // Each MouseEnter adds one underline. MouseLeave clears all decorations, not just
                // the underline, so a label must not rely on other decorations.
                campo.TextDecorations.Add(TextDecorations.Underline);
            }
            else
            {
                campo.TextDecorations.Clear();
            }
        }

        /// <summary>
        /// Método que volta do painel de recuperação de senha para o login
        /// </summary>
        private void LembrouSenha()
        {
            // Called from the remember label and after a successful recovery request. Without
            // animations it sets LoginPanel visible and RecoveryPanel hidden directly.
            if (AppState.habilitarAnimacoes)
            {
                AnimationHelper.animacaoFadeOut(this.RecoveryPanel, this.LoginPanel, 0, 0.5);
            }
            else
            {
                this.LoginPanel.Visibility = Visibility.Visible;
                this.RecoveryPanel.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Método que habilita ou desabilita os controles da tela
        /// </summary>
        /// <param name="habilitar">Indica se os controles ficam habilitados</param>
        private void HabilitaDesabilitaControles(bool habilitar)
        {
            // Buttons and radio buttons are left out. tipoRecuperacao is captured before the
            // worker starts, so toggling the radio buttons during a request only changes the hint
            // and border.
            RememberPasswordCheckBox.IsEnabled = habilitar;
            ForgotPasswordLabel.IsEnabled = habilitar;
            RegisterLabel.IsEnabled = habilitar;
            UsernameBox.IsEnabled = habilitar;
            PasswordBox.IsEnabled = habilitar;
            EmailBox.IsEnabled = habilitar;
            RememberUserLabel.IsEnabled = habilitar;
        }

        /// <summary>
        /// Método para se carregar a próxima tela do PelveVik.
        /// </summary>
        private void ProximaTela()
        {
            try
            {
                // When the client is flagged for a profile update, the registration page is opened
                // with an encrypted clause that includes the company and client ids. A failure to
                // launch it is ignored, and MainWindow opens either way.
                if (AppState.cliente.isAtualizarCadastro)
                {
                    StringBuilder query = new StringBuilder("https://cadastro.example/cadastro/");
                    StringBuilder valores = new StringBuilder();

                    valores.Append(" where idempresa = ");
                    valores.Append(AppState.empresa.idEmpresa);
                    valores.Append("and cliente_idcliente = ");

                    valores.Append(AppState.cliente.idCliente.ToString());
                    valores.Append("and senha = ");
                    valores.Append("and logindousuario = ");

                    query.Append(Rijndael.Criptografar(valores.ToString()));
                    try
                    {
                        Process.Start(query.ToString());
                        AlertWindow.ShowAlert(this, "Atualize seu cadastro no navegador para continuar.", "PelveVik - Atualização de Cadastro", ItemKind.Informacao, StatusKind.Ok, false);
                    }
                    catch
                    {
                    }

                    valores.Clear();

                }

                // MainWindow is shown before this window closes, so under on-last-window shutdown
                // the application still has an open window when Close runs.
                new MainWindow().Show();
                this.Close();
            }
            catch (System.Windows.Markup.XamlParseException ex)
            {
                // Exit code -2 marks a XAML parse failure of the next screen and -3 marks any
                // other error; in both cases an alert and an error log come first.
                AlertWindow.ShowAlert(this, "Erro ao carregar a próxima tela.", "PelveVik - Login de Usuário", ItemKind.Erro, StatusKind.Ok, false);
                Methods.mensagem_erro("PelveVik - Erro ao carregar o XAML!", ex);
                Environment.Exit(-2);
            }
            catch (Exception ex)
            {
                AlertWindow.ShowAlert(this, "Erro inesperado ao carregar a próxima tela.", "PelveVik - Login de Usuário", ItemKind.Erro, StatusKind.Ok, false);
                Methods.mensagem_erro("PelveVik - Erro ao carregar o XAML!", ex);
                Environment.Exit(-3);
            }
        }

        /// <summary>
        /// Método para liberar os eventos e animações quando a janela fechar
        /// </summary>
        private void This_Unloaded()
        {
            try
            {
                // Each -= builds a new delegate for the same method and target. Delegate equality
                // makes that remove a matching subscription, and it does nothing if there is none.
                this.Loaded -= new RoutedEventHandler(This_Loaded);
                this.Closed -= new EventHandler(This_Closed);
                this.KeyUp -= new KeyEventHandler(This_KeyUp);

                this.UsernameBox.TextChanged -= new TextChangedEventHandler(txtUsuario_TextChanged);
                this.UsernameBox.GotFocus -= new RoutedEventHandler(Txt_GotFocus);
                this.UsernameBox.LostFocus -= new RoutedEventHandler(Txt_LostFocus);


                this.PasswordBox.PasswordChanged -= new RoutedEventHandler(txtSenha_PasswordChanged);
                this.PasswordBox.GotFocus -= new RoutedEventHandler(Txt_GotFocus);
                this.PasswordBox.LostFocus -= new RoutedEventHandler(Txt_LostFocus);

                this.ForgotPasswordLabel.MouseEnter -= new MouseEventHandler(Lbl_MouseEnter);
                this.ForgotPasswordLabel.MouseLeave -= new MouseEventHandler(Lbl_MouseLeave);

                this.RegisterLabel.MouseEnter -= new MouseEventHandler(Lbl_MouseEnter);
                this.RegisterLabel.MouseLeave -= new MouseEventHandler(Lbl_MouseLeave);
                this.RegisterLabel.MouseLeftButtonUp -= new MouseButtonEventHandler(lblCadastro_MouseLeftButtonUp);

                this.LoginButton.Click -= new RoutedEventHandler(btnEntrar_Click);
                this.LoginButton.TouchUp -= new EventHandler<TouchEventArgs>(btnEntrar_TouchUp);

                this.EmailBox.TextChanged -= new TextChangedEventHandler(txtEmail_TextChanged);
                this.EmailBox.GotFocus -= new RoutedEventHandler(Txt_GotFocus);
                this.EmailBox.LostFocus -= new RoutedEventHandler(Txt_LostFocus);

                this.RememberUserLabel.MouseEnter -= new MouseEventHandler(Lbl_MouseEnter);
                this.RememberUserLabel.MouseLeave -= new MouseEventHandler(Lbl_MouseLeave);
                this.RememberUserLabel.MouseLeftButtonUp -= new MouseButtonEventHandler(lblLembrouUsuario_MouseLeftButtonUp);

                this.SendButton.Click -= new RoutedEventHandler(btnEnviar_Click);
                this.SendButton.TouchUp -= new EventHandler<TouchEventArgs>(btnEnviar_TouchUp);

                this.SelectLocationButton.Click -= new RoutedEventHandler(btnSelecionarLocalRevelacao_Click);
                this.SelectLocationButton.TouchUp -= new EventHandler<TouchEventArgs>(btnSelecionarLocalRevelacao_TouchUp);


                // The animations are removed only when they could have been added, following the
                // same AppState.habilitarAnimacoes check used when adding them.
                if (AppState.habilitarAnimacoes)
                {
                    AnimationHelper.removerAnimacaoLoad(LayoutGrid);
                    AnimationHelper.removerAnimacaoLoad(LoginPanel);
                    AnimationHelper.removerAnimacaoFade(LoginPanel, RecoveryPanel);
                    AnimationHelper.removerAnimacaoFade(RecoveryPanel, LoginPanel);
                    AnimationHelper.removerAnimacaoFade(LoginPanel, LocationPanel);
                }

                //Limpa a memória, após o fechamento da janela.
                GC.Collect();
                // Waiting for finalizers and collecting a second time lets objects released by
                // those finalizers be reclaimed as well.
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            catch (Exception ex)
            {
                // A failure while detaching is reported, and the window close it runs within
                // carries on.
                Methods.mensagem_erro("PelveVik - Erro ao descarregar o XAML!", ex);
            }
        }

        #endregion
    }
}
