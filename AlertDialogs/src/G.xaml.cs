/*
 * Supplies a title bar control for its host window. It drags the window, switches it between
 * maximized and normal on a double-click or a button, minimizes every open application window, and
 * asks for confirmation before ending the process. Six dependency properties expose two brushes,
 * three Visibility values that default to Visible, and a Mover flag that defaults to true and
 * gates dragging and double-click switching. The mouse and touch handlers for each button lead
 * into the same three private actions, and the control detaches its handlers once the dispatcher
 * begins shutting down.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;

namespace AlertDialogs
{
    /// <summary>
    /// Interaction logic for G.xaml
    /// </summary>
    public partial class TitleBarWindow : UserControl
    {
        /// <summary>
        /// Fill and Over are registered without metadata, so both read as null until they are set.
        /// </summary>
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(System.Windows.Media.Brush), typeof(TitleBarWindow));
        public static readonly DependencyProperty OverProperty = DependencyProperty.Register("Over", typeof(System.Windows.Media.Brush), typeof(TitleBarWindow));
        public static readonly DependencyProperty FecharProperty = DependencyProperty.Register("Fechar", typeof(Visibility), typeof(TitleBarWindow), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty MaximizarProperty = DependencyProperty.Register("Maximizar", typeof(Visibility), typeof(TitleBarWindow), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty MinimizarProperty = DependencyProperty.Register("Minimizar", typeof(Visibility), typeof(TitleBarWindow), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// Because this defaults to true, dragging and double-click switching work unless a
        /// consumer sets Mover to false.
        /// </summary>
        public static readonly DependencyProperty MoverProperty = DependencyProperty.Register("Mover", typeof(bool), typeof(TitleBarWindow), new PropertyMetadata(true));
        public TitleBarWindow()
        {
            InitializeComponent();
            // ShutdownStarted fires once, when the application's dispatcher shuts down, so the
            // cleanup runs at that point and not each time the control leaves the visual tree.
            this.Dispatcher.ShutdownStarted += this.This_Unloaded;
        }
        public System.Windows.Media.Brush Fill
        {
            get => (System.Windows.Media.Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }
        public System.Windows.Media.Brush Over
        {
            get => (System.Windows.Media.Brush)GetValue(OverProperty);
            set => SetValue(OverProperty, value);
        }
        public Visibility Fechar
        {
            get => (Visibility)GetValue(FecharProperty);
            set => SetValue(FecharProperty, value);
        }
        public Visibility Maximizar
        {
            get => (Visibility)GetValue(MaximizarProperty);
            set => SetValue(MaximizarProperty, value);
        }
        public Visibility Minimizar
        {
            get => (Visibility)GetValue(MinimizarProperty);
            set => SetValue(MinimizarProperty, value);
        }
        public bool Mover
        {
            get => (bool)GetValue(MoverProperty);
            set => SetValue(MoverProperty, value);
        }
        private void This_Unloaded(object sender, EventArgs e)
        {
            // It removes its own subscription first, so a second shutdown notification cannot run
            // the cleanup again, and then it detaches the title bar and button handlers.
            this.Dispatcher.ShutdownStarted -= this.This_Unloaded;
            TitleBar.MouseLeftButtonDown -= this.cvTitleBar_MouseLeftButtonDown;
            MinimizeButton.MouseLeftButtonUp -= this.btnMinimizar_MouseLeftButtonUp;
            MinimizeButton.TouchUp -= this.btnMinimizar_TouchUp;
            MaximizeButton.MouseLeftButtonUp -= this.btnMaximizar_MouseLeftButtonUp;
            MaximizeButton.TouchUp -= this.btnMaximizar_TouchUp;
            CloseButton.MouseLeftButtonUp -= this.btnFechar_MouseLeftButtonUp;
            CloseButton.TouchUp -= this.btnFechar_TouchUp;
        }
        private void cvTitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (Mover)
            {
                // WPF allows DragMove only while the left button is pressed, so any other button
                // returns here with no action.
                if (!(e.ChangedButton == MouseButton.Left))
                {
                    return;
                }
                // A second click within the system double-click time arrives with ClickCount 2 and
                // switches the window state instead of starting a drag. A single click, with
                // ClickCount 1, drags the window.
                if (e.ClickCount == 2)
                {
                    this.MaximizarOrigin();
                }
                else
                {
                    Window.GetWindow(this).DragMove();
                }
            }
        }
        private void btnMinimizar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Minimizando();
        }
        private void btnMinimizar_TouchUp(object sender, TouchEventArgs e)
        {
            this.Minimizando();
        }
        private void btnMaximizar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.MaximizarOrigin();
        }
        private void btnMaximizar_TouchUp(object sender, TouchEventArgs e)
        {
            this.MaximizarOrigin();
        }
        private void btnFechar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.fechando();
        }
        private void btnFechar_TouchUp(object sender, TouchEventArgs e)
        {
            this.fechando();
        }
        /// <summary>
        /// It minimizes every Window in Application.Current.Windows, not only the host of this
        /// control, so all open windows of the application go down together.
        /// </summary>
        private void Minimizando()
        {
            foreach (Window? window in Application.Current.Windows.OfType<Window>())
            {
                window.WindowState = WindowState.Minimized;
            }
        }
        /// <summary>
        /// It switches on the host window's current state: Normal becomes Maximized, while both
        /// Maximized and Minimized become Normal.
        /// </summary>
        private void MaximizarOrigin()
        {
            if (Window.GetWindow(this).WindowState == WindowState.Normal)
            {
                Window.GetWindow(this).WindowState = WindowState.Maximized;
            }
            else
            {
                Window.GetWindow(this).WindowState = WindowState.Normal;
            }
        }
        private void fechando()
        {
            // When AppState reports no logged-in user, the host window is closed directly without
            // asking.
            if (AppState.UsuarioNaoLogado())
            {
                Window.GetWindow(this).Close();
                return;
            }

            var result = AlertWindow.ShowAlert(Window.GetWindow(this), "Tem certeza que deseja fechar o BELSARIXPro?", Textos.TituloConfirmacao, ItemKind.Pergunta, StatusKind.SimNao, false);

            // Only a result of 0 from the alert ends the whole process with exit code 0. Any other
            // result leaves everything open.
            if (result == 0)
            {
                Environment.Exit(0);
            }
        }
    }
}
