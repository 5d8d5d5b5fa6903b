namespace Marketplace.RicardoArticle {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ArticlePictureResult", Namespace="http://ricardo.contracts")]
    public class ArticlePictureResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] pictureBytesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pictureExtensionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pictureIndexField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<int, string> pictureUrlsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int pictureVersionField;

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
        public byte[] PictureBytes {
            get {
                return this.pictureBytesField;
            }
            set {
                if ((object.ReferenceEquals(this.pictureBytesField, value) != true)) {
                    this.pictureBytesField = value;
                    this.RaisePropertyChanged("PictureBytes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PictureExtension {
            get {
                return this.pictureExtensionField;
            }
            set {
                if ((this.pictureExtensionField.Equals(value) != true)) {
                    this.pictureExtensionField = value;
                    this.RaisePropertyChanged("PictureExtension");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PictureIndex {
            get {
                return this.pictureIndexField;
            }
            set {
                if ((this.pictureIndexField.Equals(value) != true)) {
                    this.pictureIndexField = value;
                    this.RaisePropertyChanged("PictureIndex");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
		public System.Collections.Generic.Dictionary<int, string> PictureUrls {
            get {
                return this.pictureUrlsField;
            }
            set {
                if ((object.ReferenceEquals(this.pictureUrlsField, value) != true)) {
                    this.pictureUrlsField = value;
                    this.RaisePropertyChanged("PictureUrls");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PictureVersion {
            get {
                return this.pictureVersionField;
            }
            set {
                if ((this.pictureVersionField.Equals(value) != true)) {
                    this.pictureVersionField = value;
                    this.RaisePropertyChanged("PictureVersion");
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
