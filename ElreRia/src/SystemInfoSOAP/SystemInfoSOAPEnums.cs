namespace ElreRia.SystemInfoSOAP
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:systeminfosoap")]
    public enum ResponseCode {
        
        ResponseCodeOk,
        
        ResponseCodeUnknown,
        
        ResponseCodeUnableToLoadAAFCOAPI,
        
        ResponseCodeUnableToLoadInputFile,
        
        ResponseCodeUnableToCreateAAFTemporaryFile,
        
        ResponseCodeUnableToLoadAAFTemporaryFile,
        
        ResponseCodeUnableToSaveDataInTemporaryFile,
        
        ResponseCodeErrorClosingAAF,
        
        ResponseCodeUnableToCopyAAFToFinalDestination,
        
        ResponseCodeUnableToLoadMetadataFromFile,
        
        ResponseCodeInvalidMasterMobCountFoundInFile,
        
        ResponseCodeTryingToAddMetadataToClosedFile,
        
        ResponseCodeUpdatingDictionary,
        
        ResponseCodeAddingDataToFile,
        
        ResponseCodeSystemResource,
        
        ResponseCodeInvalidParameters,
        
        ResponseCodeErrorUpdatingMetadata,
        
        ResponseCodeTryingToAddSubClipTwice,
        
        ResponseCodeProductIdNotRegistered,
        
        [System.Xml.Serialization.XmlEnumAttribute("ResponseCodeIO-Error")]
        ResponseCodeIOError,
        
        ResponseCodeUnexpectedFileStructure,
        
        ResponseCodeUnsupportedFormat,
        
        ResponseCodeNotImplemented,
        
        ResponseCodeParseError,
        
        ResponseCodeInvalidState,
        
        ResponseCodeSignalError,
        
        ResponseCodeInvalidLicense,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:systeminfosoap")]
    public enum StorageKind {
        
        StorageKindGeneric,
        
        StorageKindAvid,
    }
}
