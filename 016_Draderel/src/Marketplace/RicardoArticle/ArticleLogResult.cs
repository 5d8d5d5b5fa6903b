namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticleLogResult", Namespace="http://ricardo.contracts")]
    public class ArticleLogResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ActionLog actionLogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string adminCommentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string adminNewValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string adminOldValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string commentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime logDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int logIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string newValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oldValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private UserResult whoField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ActionLog ActionLog {
            get {
                return this.actionLogField;
            }
            set {
                if ((this.actionLogField.Equals(value) != true)) {
                    this.actionLogField = value;
                    this.RaisePropertyChanged("ActionLog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdminComment {
            get {
                return this.adminCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.adminCommentField, value) != true)) {
                    this.adminCommentField = value;
                    this.RaisePropertyChanged("AdminComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdminNewValue {
            get {
                return this.adminNewValueField;
            }
            set {
                if ((object.ReferenceEquals(this.adminNewValueField, value) != true)) {
                    this.adminNewValueField = value;
                    this.RaisePropertyChanged("AdminNewValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AdminOldValue {
            get {
                return this.adminOldValueField;
            }
            set {
                if ((object.ReferenceEquals(this.adminOldValueField, value) != true)) {
                    this.adminOldValueField = value;
                    this.RaisePropertyChanged("AdminOldValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                if ((object.ReferenceEquals(this.commentField, value) != true)) {
                    this.commentField = value;
                    this.RaisePropertyChanged("Comment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ip {
            get {
                return this.ipField;
            }
            set {
                if ((object.ReferenceEquals(this.ipField, value) != true)) {
                    this.ipField = value;
                    this.RaisePropertyChanged("Ip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LogDate {
            get {
                return this.logDateField;
            }
            set {
                if ((this.logDateField.Equals(value) != true)) {
                    this.logDateField = value;
                    this.RaisePropertyChanged("LogDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LogId {
            get {
                return this.logIdField;
            }
            set {
                if ((this.logIdField.Equals(value) != true)) {
                    this.logIdField = value;
                    this.RaisePropertyChanged("LogId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NewValue {
            get {
                return this.newValueField;
            }
            set {
                if ((object.ReferenceEquals(this.newValueField, value) != true)) {
                    this.newValueField = value;
                    this.RaisePropertyChanged("NewValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OldValue {
            get {
                return this.oldValueField;
            }
            set {
                if ((object.ReferenceEquals(this.oldValueField, value) != true)) {
                    this.oldValueField = value;
                    this.RaisePropertyChanged("OldValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public UserResult Who {
            get {
                return this.whoField;
            }
            set {
                if ((object.ReferenceEquals(this.whoField, value) != true)) {
                    this.whoField = value;
                    this.RaisePropertyChanged("Who");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
