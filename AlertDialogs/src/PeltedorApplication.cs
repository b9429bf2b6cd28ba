namespace AlertDialogs {
    using System;
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Windows;
    
    
    /// <summary>
    /// App
    /// </summary>
    public class PeltedorApplication : System.Windows.Application {
        
        private bool _contentLoaded;
        
        /// <summary>
        /// Application Constructor.
        /// </summary>
        public PeltedorApplication() {
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
        }
        
        /// <summary>
        /// App_DispatcherUnhandledException
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e) {
            Log.EscreverLog(new object[] { StringTable.Get(2107), e.Exception });
            MessageBox.Show("Foi identificado um erro neste aplicativo. Contate o suporte para averiguação técnica. Segue informaçãoes técnicas: " + e.Exception.ToString());
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void LoadComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            this.StartupUri = new System.Uri(StringTable.Get(2173), System.UriKind.Relative);
            System.Uri resourceLocater = new System.Uri(StringTable.Get(2202), System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static void Main() {
            NativeMethods.Initialize();
            PeltedorApplication app = new PeltedorApplication();
            app.LoadComponent();
            app.Run();
        }
    }
}
