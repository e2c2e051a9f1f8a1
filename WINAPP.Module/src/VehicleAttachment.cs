/*
 * A file attached to a vehicle, built on the framework's file attachment base, with free-text
 * remarks and a record of who last saved it and when. OnSaving fills the two audit fields, which
 * are stored under the columns last_upd_user and last_upd_ts, and UpdatedBy formats them for
 * display.
 */
using System;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.BaseImpl;
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using System.Windows.Forms;
using DevExpress.ExpressApp.Actions;
using System.Web;
using System.Web.UI.WebControls;
namespace WINAPP.Module
{
    public class VehicleAttachment : FileAttachmentBase
    {
        private string remarks;
        [Persistent("last_upd_user")]
        string last_upd_user;
        [Persistent("last_upd_ts")]
        DateTime last_upd_ts;
        protected Vehicle vehicle;

        #region OnSaving - updated created tracking
        protected override void OnSaving()
        {
            base.OnSaving();
            last_upd_user = SecuritySystem.CurrentUser.ToString();
            last_upd_ts = System.DateTime.Now;
        }
        #endregion OnSaving - updated created tracking



        #region properties...
        public VehicleAttachment(Session session)
            : base(session)
        { }

        public string UpdatedBy
        {
            get
            {
                // Empty until the first save. After that it shows the user name, then the
                // timestamp as day/month/year hours:minutes.
                if (last_upd_user == null) return "";

                return last_upd_user + " at : " + last_upd_ts.ToString("dd/MM/yyyy HH:mm");
            }
        }

        /// <summary>
        /// Owning side of Vehicle.FileAttachment.
        /// </summary>
        [Association("Vehicle-VehicleAttachment")]
        [Persistent]
        public Vehicle Vehicle
        {
            get { return vehicle; }
            set { SetPropertyValue<Vehicle>("Vehicle", ref vehicle, value); }
        }

        public string Remarks
        {
            get { return remarks; }
            set
            {
                // An equal value returns early, so no change notification is raised.
                if (remarks == value)
                    return;
                remarks = value;
                OnChanged("Remarks");
            }
        }
        #endregion
    }


}
