using System;
using System.Collections.Generic;

namespace Draderel.Installer
{
    /// <summary>
    /// The installer's texts by key ("txtNext"). German is the one language shipped; asking for
    /// another gives German, and an unknown key gives the key itself.
    /// </summary>
    public static class Translator
    {
        public const string DefaultLanguage = "de";

        private static readonly Dictionary<string, Dictionary<string, string>> Texts = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase)
        {
            {
                "de", new Dictionary<string, string>
                {
                    { "txtActual", "Vorhanden" },
                    { "txtAnnotation", "Anmerkung" },
                    { "txtAnnotationLong", "unicorn 2 ist jetzt installiert. Die Dienste laufen im Hintergrund;\r\ndie Einstellungen nehmen Sie im Konfigurationsassistenten\r\noder in der Oberfläche vor." },
                    { "txtBack", "Zurück" },
                    { "txtBackToDesktop", "Zurück zum Desktop" },
                    { "txtCheckDraderelSpecs", "Systemvoraussetzungen von unicorn 2" },
                    { "txtCheckFailed", "Die Prüfung ist fehlgeschlagen." },
                    { "txtCoreCount", "Prozessorkerne" },
                    { "txtCreateTables", "Tabellen anlegen" },
                    { "txtCreateUserAndTables", "Benutzer und Tabellen anlegen" },
                    { "txtDBNotFilled", "Die Datenbank konnte nicht befüllt werden." },
                    { "txtDatabase", "Datenbank" },
                    { "txtExit", "Beenden" },
                    { "txtFinish", "Fertig" },
                    { "txtHddFree", "Freier Festplattenspeicher" },
                    { "txtInstallUpdates", "Updates installieren" },
                    { "txtInstallWasSuccessfully", "Die Installation war erfolgreich" },
                    { "txtInstallationFolder", "Installationsordner" },
                    { "txtMin", "Minimum" },
                    { "txtNext", "Weiter" },
                    { "txtOpenDocumentation", "Dokumentation öffnen" },
                    { "txtOpenGUI", "unicorn 2 Oberfläche öffnen" },
                    { "txtOptions", "Optionen" },
                    { "txtPassIsReserved", "Das Passwort ist ein reserviertes Wort des SQL Servers." },
                    { "txtPasswordHasToStartWithAChart", "Das Passwort muss mit einem Buchstaben beginnen." },
                    { "txtPasswordNotSafe", "Das Passwort ist nicht sicher genug." },
                    { "txtPasswort", "Passwort" },
                    { "txtPleaseChooseNextStep", "Bitte wählen Sie den nächsten Schritt" },
                    { "txtRamComplete", "Arbeitsspeicher gesamt" },
                    { "txtRamFree", "Arbeitsspeicher frei" },
                    { "txtReallyExit", "Wollen Sie die Installation wirklich beenden?" },
                    { "txtRepairRessources", "Der Rechner erfüllt die Voraussetzungen nicht. Bitte schaffen Sie Abhilfe und starten Sie die Installation erneut." },
                    { "txtRessourcesCheck", "Ressourcen" },
                    { "txtSearchUpdates", "Updates suchen" },
                    { "txtStart", "Start" },
                    { "txtStartInitialConfigWizard", "Konfigurationsassistent starten" },
                    { "txtUpdate", "Update" },
                    { "txtUpdateNotification", "Die Suche und Installation der Updates kann einige Minuten dauern." },
                    { "txtUser", "Benutzer" },
                    { "txtUserIsReserved", "Der Benutzername ist ein reserviertes Wort des SQL Servers." },
                    { "txtUsernameCantBeSA", "Der Benutzer darf nicht sa sein." },
                    { "txtUsernameHasSonderzeichen", "Der Benutzername darf keine Sonderzeichen enthalten." },
                    { "txtUsernameHasToStartWithAChart", "Der Benutzername muss mit einem Buchstaben beginnen." },
                    { "txtUsernameHasWhitespaces", "Der Benutzername darf keine Leerzeichen enthalten." },
                    { "txtWelcome", "Willkommen" },
                    { "txtWelcomeLong", "Dieser Assistent installiert unicorn 2 auf diesem Rechner:\r\ndie Datenbank, die Programme und Dienste, die Lizenz und die Updates." },
                    { "txtEula", "Lizenzvereinbarung" },
                    { "txtEulaLong", "unicorn 2 darf nur mit einer gültigen Lizenz oder im Testzeitraum genutzt werden.\r\nDie Software wird ohne Gewähr bereitgestellt; Weitergabe und Veränderung sind nicht gestattet." },
                    { "txtEulaAccept", "Ich akzeptiere die Lizenzvereinbarung" },
                    { "txtDatabaseLocation", "Wo soll die Datenbank liegen?" },
                    { "txtDatabaseLokal", "Auf diesem Rechner (SQL Server Express)" },
                    { "txtDatabaseServer", "Auf einem SQL Server im Netzwerk" },
                    { "txtDatabaseLogin", "Anmeldung am SQL Server" },
                    { "txtDatabaseDownload", "SQL Server Express herunterladen" },
                    { "txtHost", "Server" },
                    { "txtSaPasswort", "sa-Passwort" },
                    { "txtConnectionFailed", "Die Verbindung zum SQL Server ist fehlgeschlagen" },
                    { "txtInstall", "Installieren" },
                    { "txtInstallFiles", "Programme kopieren" },
                    { "txtLicence", "Lizenz" },
                    { "txtLicenceKey", "Ich habe einen Lizenzschlüssel" },
                    { "txtLicenceTrial", "Testversion" },
                    { "txtTrialUsed", "Der Testzeitraum wurde auf diesem Rechner bereits genutzt." },
                    { "txtTrialNotSet", "Der Testzeitraum konnte nicht vermerkt werden." },
                    { "txtCheckLicence", "Lizenz prüfen" },
                    { "txtLicenceInvalid", "Wir konnten unter diesem Lizenzschlüssel leider keine gültige Lizenz finden." },
                    { "txtExtract", "Sprachdateien werden entpackt" }
                }
            }
        };

        private static string current = DefaultLanguage;

        public static string Current => current;

        /// <summary>
        /// The shipped language for a two-letter code: the code itself when shipped, else German.
        /// </summary>
        public static string GetLanguage(string twoLetter)
        {
            return twoLetter != null && Texts.ContainsKey(twoLetter) ? twoLetter.ToLowerInvariant() : DefaultLanguage;
        }

        public static void Change(string language)
        {
            current = GetLanguage(language);
        }

        public static string GetText(string key)
        {
            string text;
            return Texts[current].TryGetValue(key, out text) ? text : key;
        }
    }
}
