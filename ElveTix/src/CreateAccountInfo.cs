/*
 * Holds the fields entered across the create-account pages as one shared object that the view and
 * its pages bind to and fill in. The entry fields are plain auto-properties that raise no change
 * events, so a page that sets one of them in code has to call NotifyPropertyChanged itself. Only
 * the four status members raise PropertyChanged from their setters: IsAccountCreated, IsSubmitted,
 * ErrorCode and Errors. This lets the UI react to the outcome of a submit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welrano.RCPlugin.Venue
{
    /// <summary>
    /// Stores info gathered by the (3-step) create account UI
    /// </summary>
    public class CreateAccountInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once account creation has succeeded, so a later submit skips creating the account
        /// again and goes straight on to billing.
        /// </summary>
        private bool isAccountCreated;
        private bool isSubmitted;

        /// <summary>
        /// Result code of the last account-creation call; 0 means success.
        /// </summary>
        private int errorCode;
        /// <summary>
        /// Maps a field key such as "Email" or "Username" to the message shown next to that field;
        /// the whole dictionary is replaced on each validation pass.
        /// </summary>
        private Dictionary<string,string> errors;

        // Email
        public string EmailAddress
        {
            get;
            set;
        }

        public string BirthYear
        {
            get;
            set;
        }

        // Gender
        public string Gender
        {
            get;
            set;
        }

        // Newsletters
        public bool Newsletters
        {
            get;
            set;
        }

        // Username
        public string Username
        {
            get;
            set;
        }
        // Password
        public string Password
        {
            get;
            set;
        }


        // Accepted Terms-of-use
        public bool AcceptedTerms
        {
            get;
            set;
        }

        // Credit-card number
        public string CCNumber
        {
            get;
            set;
        }

        // Name on credit-card
        public string CCName
        {
            get;
            set;
        }

        // Address on credit-card
        public string CCAddress
        {
            get;
            set;
        }

        // Address on credit-card(second line)
        public string CCAddress2
        {
            get;
            set;
        }

        // city for the credit card billing address
        public string CCCity
        {
            get;
            set;
        }

        // state for the credit card billing address
        public string CCState
        {
            get;
            set;
        }

        //  zip for the credit card billing address
        public string CCZip
        {
            get;
            set;
        }

        // credit-card expiration date (year)
        public string CCExpYear
        {
            get;
            set;
        }

        // credit-card expiration date (month)
        public string CCExpMonth
        {
            get;
            set;
        }

        public bool IsAccountCreated
        {
            get { return isAccountCreated; }
            set 
            {
                isAccountCreated = value;
                NotifyPropertyChanged("IsAccountCreated");
            }
        }

        public bool IsSubmitted
        {
            get { return isSubmitted; }
            set
            {
                isSubmitted = value;
                NotifyPropertyChanged("IsSubmitted");
            }
        }

        public int ErrorCode
        {
            get { return errorCode; }
            set
            {
                errorCode = value;
                NotifyPropertyChanged("ErrorCode");
            }
        }

        /// <summary>
        /// Only assigning a new dictionary raises the event that refreshes error displays; adding
        /// entries to the existing dictionary in place raises nothing.
        /// </summary>
        public Dictionary<string, string> Errors
        {
            get { return errors; }
            set
            {
                errors = value;
                NotifyPropertyChanged("Errors");
            }
        }

        public CreateAccountInfo()
        {
            // Starts as an empty string rather than null, so it has a value before the gender page
            // sets it.
            Gender = "";
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion


        /// <summary>
        /// Public so that code outside the class can announce a change to one of the
        /// auto-properties, as the first page does for Username; it does nothing when no handler is
        /// attached.
        /// </summary>
        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

    }

}
