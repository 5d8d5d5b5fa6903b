namespace Draderel.Marketplace.CDiscountAPI {
    using System.Runtime.Serialization;
    
    // Generated members the product package upload sends and reads, in the style of the files beside.
    
    public partial class SecurityContext {
        
        private string TokenIdField;
        
        /// <summary>
        /// With no Name given, the member is serialized under the property name, so renaming
        /// TokenId changes the wire element.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TokenId {
            get {
                return this.TokenIdField;
            }
            set {
                // Compares references, not text. An equal string from a different instance still
                // counts as a change and raises PropertyChanged, while assigning the same instance
                // raises nothing.
                if ((object.ReferenceEquals(this.TokenIdField, value) != true)) {
                    this.TokenIdField = value;
                    this.RaisePropertyChanged("TokenId");
                }
            }
        }
    }
    
    public partial class ProductPackageRequest {
        
        private string ZipFileFullPathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ZipFileFullPath {
            get {
                return this.ZipFileFullPathField;
            }
            set {
                if ((object.ReferenceEquals(this.ZipFileFullPathField, value) != true)) {
                    this.ZipFileFullPathField = value;
                    this.RaisePropertyChanged("ZipFileFullPath");
                }
            }
        }
    }
    
    public partial class ServiceBaseAPIMessage {
        
        private string ErrorMessageField;
        
        /// <summary>
        /// Inherited by every message type deriving from ServiceBaseAPIMessage, such as
        /// OrderStatusMessage.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
    }
}
