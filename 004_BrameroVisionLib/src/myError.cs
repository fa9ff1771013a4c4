/*
 * Collects errors for an owning myObject. Every Add stores the error through dtVS_Errors.DB_Add.
 * When a Parent is set, it also appends an HTML fragment to Message, sets IsError and the last
 * exception, and raises ErrorVisionHandler. Without a Parent, the error is only stored, tagged
 * with the NoParent_ IDs, and the object's state is left unchanged.
 */
using System;
using System.Text;
using Bramero.Vision.Lib.Data;
using Bramero.Base.DeBug;

namespace Bramero.Vision.Lib
{
    [Serializable()]
    public class myError : ICloneable
    {
        public myObject Parent;
        /// <summary>
        /// Handlers are excluded from serialization, so a deserialized instance starts with no
        /// subscribers.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler ErrorVisionHandler;
        private StringBuilder pMessage = new StringBuilder();
        private bool pIsError;
        public Exception myException;

        /// <summary>
        /// These IDs replace the Parent's form, user and department IDs only when Parent is null.
        /// </summary>
        public string NoParent_UserID;
        public string NoParent_DepID;
        public string NoParent_FormID;

        public myError(myObject parent)
        {
            this.Parent = parent;
        }

        public bool IsError
        {
            get
            {
                return pIsError;
            }
            set
            {
                pIsError = value;
            }
        }

        public string Message
        {
            get
            {
                return pMessage.ToString();
            }
        }


        /// <summary>
        /// Resets the message, the exception and IsError. Event subscribers and the Parent are
        /// kept.
        /// </summary>
        public void Clear()
        {
            pMessage = new StringBuilder();
            myException = null;
            this.pIsError = false;
        }


        public void Add(string _MessageText, string vTitle)
        {
            if (this.Parent == null)
            {
                dtVS_Errors.DB_Add(vTitle, null, _MessageText, NoParent_FormID, NoParent_UserID, NoParent_DepID, null);
                return;
            }
            dtVS_Errors.DB_Add(vTitle, null, _MessageText, this.Parent._FormID, this.Parent.UserID, this.Parent.DepID, null);
            if (this.Parent.myConfigure.InDebug)
            {
                pMessage.Append("<b>Źródło: ");
                pMessage.Append(vTitle);
                pMessage.Append("</b>");
            }
            else
            {
                // Outside debug mode, the source title becomes a tooltip on a span that wraps the
                // message, and the span is closed further down. In debug mode, the title is shown
                // as bold text instead.
                pMessage.Append("<span title=\"").Append("Źródło: ").Append(vTitle).Append("\">");
            }
            pMessage.Append("<br />");
            pMessage.Append(Environment.NewLine);
            pMessage.Append(_MessageText);
            pMessage.Append("<br />");
            if (!this.Parent.myConfigure.InDebug)
            {
                pMessage.Append("</span>");
            }
            IsError = true;
            this.myException = new Exception(_MessageText);
            this.OnError(new EventArgs());
        }

        public void Add(Exception ex, string vTitle)
        {
            Add(ex, vTitle, null);
        }

        public void Add(Exception ex, string vTitle, string QS)
        {
            if (this.Parent == null)
            {
                dtVS_Errors.DB_Add(vTitle, ex.Source + "\r\n" + ex.StackTrace, ex.Message, NoParent_FormID, NoParent_UserID, NoParent_DepID, QS);
            }
            else
            {
                dtVS_Errors.DB_Add(vTitle, ex.Source + "\r\n" + ex.StackTrace, ex.Message, this.Parent._FormID, this.Parent.UserID, this.Parent.DepID, QS);
            }

            // Each inner exception is stored and appended before the outer one's text, so Message
            // lists the innermost exception first. The event fires once per level.
            if (ex.InnerException != null)
            {
                Add(ex.InnerException, @"ex.InnerException", QS);
            }

            if (this.Parent != null)
            {
                if (this.Parent.myConfigure.InDebug)
                {
                    pMessage.Append("<b>Źródło: ");
                    pMessage.Append(vTitle);
                    pMessage.Append("</b>");
                }
                else
                {
                    pMessage.Append("<span title=\"").Append("Źródło: ").Append(vTitle).Append("\">");
                }
                pMessage.Append("<br />");
                pMessage.Append(Environment.NewLine);
                pMessage.Append(ex.Message);
                pMessage.Append("<br />");
                if (!this.Parent.myConfigure.InDebug)
                {
                    pMessage.Append("</span>");
                }
                IsError = true;
                this.myException = ex;
                this.OnError(new EventArgs());
            }
        }

        public virtual void OnError(EventArgs e)
        {
            if (ErrorVisionHandler != null)
            {
                ErrorVisionHandler(this, e);
            }
        }

        /// <summary>
        /// This is a shallow copy, so the clone shares the Parent and the StringBuilder until
        /// either side calls Clear.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
