/*
 * Adds a Support drop-down to root views of any type that opens product web pages with the default
 * handler or shows an About box. The constructor fills the action created in the designer part
 * with five items. The Execute handler switches on the selected caption, passing a URL to
 * OpenWebsite or calling OpenAbout. OpenAbout reads license.config, decodes its first line with
 * mySecurity using the application name as key, and shows three of the resulting lines.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;

namespace WINAPP.Module.Win {
    public partial class Support : ViewController {
        public Support() {
            InitializeComponent();
            RegisterActions(components);
            #region Generated for singleChoiceActionSupport
            //
            // choiceActionHomePage
            //
            this.choiceActionHomePage = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            // The Execute handler matches this caption exactly, so changing it needs the same
            // change to its case label.
            this.choiceActionHomePage.Caption = "Our Website";
            this.choiceActionHomePage.ImageName = "BO_Localization";
            this.singleChoiceActionSupport.Items.Add(this.choiceActionHomePage);
            //
            // choiceActionDocsPage
            //
            this.choiceActionDocsPage = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionDocsPage.Caption = "Online Documentation";
            this.choiceActionDocsPage.ImageName = "BO_Contract";
            this.singleChoiceActionSupport.Items.Add(this.choiceActionDocsPage);
            //
            // choiceActionStorePage
            //
            this.choiceActionStorePage = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionStorePage.Caption = "Online Store";
            this.choiceActionStorePage.ImageName = "BO_Order";
            this.singleChoiceActionSupport.Items.Add(this.choiceActionStorePage);
            //
            // choiceActionCustomerPage
            //
            this.choiceActionCustomerPage = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionCustomerPage.Caption = "Customer Service Login";
            this.choiceActionCustomerPage.ImageName = "BO_MyDetails";
            this.singleChoiceActionSupport.Items.Add(this.choiceActionCustomerPage);
            //
            // choiceActionAbout
            //
            this.choiceActionAbout = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.choiceActionAbout.Caption = "About";
            this.choiceActionAbout.ImageName = "Action_AboutInfo";
            this.singleChoiceActionSupport.Items.Add(this.choiceActionAbout);
            #endregion
             
        }

        private void singleChoiceActionSupport_Execute(object sender, SingleChoiceActionExecuteEventArgs e) {
            // An unlisted caption falls to default and does nothing.
            switch (e.SelectedChoiceActionItem.Caption) {
                case "Our Website":
                    OpenWebsite("http://www.melnovel.example");
                    break;
                case "Online Documentation":
                    OpenWebsite("http://docs.melnovel.example");
                    break;
                case "Online Store":
                    OpenWebsite("http://www.melnovel.example/store");
                    break;
                case "Customer Service Login":
                    OpenWebsite("http://customer.melnovel.example");
                    break;
                case "About":
                    OpenAbout();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Process.Start hands the URL to the shell, which opens it with the registered handler;
        /// any failure, such as a missing handler, is shown as a message titled with the URL
        /// instead of escaping the action.
        /// </summary>
        private void OpenWebsite(string url) {
            try {
                Process.Start(url);
            } catch (System.Exception ex) {
                MessageBox.Show(ex.Message, url);
            }
        }

        private void OpenAbout() {
            // The trial text is the fallback shown when the file is missing or its first line is
            // empty.
            string licenseConfig = "license.config";
            mySecurity msec = new mySecurity();
            string content = "This program is for trial only. Please purchase the license to use for production from our website http://www.melnovel.example.";
            try {
                // The relative name is resolved against the process's current directory.
                if (File.Exists(licenseConfig)) {
                    StreamReader myReader = null;
                    //Read licence config
                    myReader = new StreamReader(licenseConfig);

                    // Only the first line is read. A file with no lines gives null here, the
                    // Length check then throws, and the catch below ends the method without any
                    // message.
                    string config = myReader.ReadLine();
                    if (config.Length > 0) {
                        //licence exists and must be decrypted
                        string decryptConfig = "";
                        string configContent;
                        short i = 0;
                        List<string> configContents = new List<string>();
                        System.IO.StringReader sr = null;
                        // The application's name is the key, so the same file decodes differently
                        // under another application name.
                        decryptConfig = msec.decryptIT(Application.ApplicationName, config);
                        sr = new System.IO.StringReader(decryptConfig);
                        while ((configContent = sr.ReadLine()) != null) {
                            configContents.Add(configContent);
                            i = (short)(i + 1);
                        }

                        // The decoded text must have exactly ten lines, and with any other count
                        // no message is shown at all. With ten, the box shows line one, a blank
                        // line, then lines two and three.
                        if (i == 10) {
                            content = configContents[0] + "\n\n" + configContents[1] + "\n" + configContents[2];
                            MessageBox.Show(content,"About " + Application.ApplicationName);
                        }
                    } else {
                        MessageBox.Show(content, "About " + Application.ApplicationName);
                    }
                } else {
                    MessageBox.Show(content, "About " + Application.ApplicationName);
                }
            } catch {
            }

        }
    }
}
