namespace ElreRia.LoopRecorderSOAP {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:looprecordersoap")]
    public enum CoreInfoSources {
        
        /// <remarks/>
        CoreInfoSourcesCore,
        
        /// <remarks/>
        CoreInfoSourcesCaptureBoard,
        
        /// <remarks/>
        CoreInfoSourcesLTCBoard,
        
        /// <remarks/>
        CoreInfoSourcesLicensing,
        
        /// <remarks/>
        CoreInfoSourcesClip,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:looprecordersoap")]
    public enum LogLevel {
        
        /// <remarks/>
        LogLevelDebug,
        
        /// <remarks/>
        LogLevelInfo,
        
        /// <remarks/>
        LogLevelWarning,
        
        /// <remarks/>
        LogLevelError,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:looprecordersoap")]
    public enum ClipState {
        
        /// <remarks/>
        ClipStateStarting,
        
        /// <remarks/>
        ClipStateRunning,
        
        /// <remarks/>
        ClipStateFailed,
        
        /// <remarks/>
        ClipStateFinished,
        
        /// <remarks/>
        ClipStateAborted,
        
        /// <remarks/>
        ClipStateStopping,
        
        /// <remarks/>
        ClipStateNone,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:looprecordersoap")]
    public enum CameraState {
        
        /// <remarks/>
        CameraStateNotConfigured,
        
        /// <remarks/>
        CameraStateConnected,
        
        /// <remarks/>
        CameraStateNotConnected,
        
        /// <remarks/>
        CameraStateRecording,
    }
}
