/*
 * Declares the user-scoped int setting Lembrar, kept per user by the settings store, which holds 0
 * until a value is set.
 */
namespace PelveVik.Properties {

    internal sealed partial class Settings {

        /// <summary>
        /// 1 when the login remembers the password, else 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Lembrar {
            get {
                // The stored object is unboxed straight to int.
                return ((int)(this["Lembrar"]));
            }
            set {
                this["Lembrar"] = value;
            }
        }
    }
}
