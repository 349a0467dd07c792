/*
 * Plain data holders for comments. Comment carries six string properties, all null by default,
 * each a direct get and set on its own private field with no checks. Comments wraps a list of
 * Comment objects.
 */
using System;
using System.Collections.Generic;

namespace DataAnalysisModule
{
    public class Comment
    {
        private string _tCOMMENT;
        private string _uGUID;
        private string _uSERNAME;
        private string _eVENTTYPE;
        private string _nOTES;
        private string _tESTGUID;

        /// <summary>
        /// Kept as text; nothing here parses or checks its format.
        /// </summary>
        public string TimeStamp {
            get
            {
                return this._tCOMMENT;
            }
            set
            {
                this._tCOMMENT = value;
            }
        }
        public string Guid {
            get
            {
                return this._uGUID;
            }
            set
            {
                this._uGUID = value;
            }
        }
        public string User
        {
            get
            {
                return this._uSERNAME;
            }
            set
            {
                this._uSERNAME = value;
            }
        }
        public string Type {
            get
            {
                return this._eVENTTYPE;
            }
            set
            {
                this._eVENTTYPE = value;
            }
        }
        public string Notes {
            get
            {
                return this._nOTES;
            }
            set
            {
                this._nOTES = value;
            }
        }
        public string TestGuid {
            get
            {
                return this._tESTGUID;
            }
            set
            {
                this._tESTGUID = value;
            }
        }
        
    }

    public class Comments
    {
        /// <summary>
        /// Starts as an empty list, but the setter accepts any list, including null, and the getter
        /// then returns it as is.
        /// </summary>
        private List<Comment> listComments = new List<Comment>();

        public List<Comment> ListComments
        {
            get
            {
                return this.listComments;
            }
            set
            {
                this.listComments = value;
            }
        }
    }
   
}
