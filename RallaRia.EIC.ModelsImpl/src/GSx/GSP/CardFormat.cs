namespace RallaRia.EIC.ModelsImpl.GSx.GSP {
    #region Using .............................................................................................

    using System;
    using Models.GSx.Common;
    using System.Xml.XPath;
    #endregion

    ///  <summary>
    /// Enum for card format - Multi or Single client.
    ///  </summary>
    public enum CardFormat { 
        ///  <summary>
        /// Multi client card format.
        ///  </summary>
        MultiClient, 
        ///  <summary>
        /// Single client card format.
        ///  </summary>
        SingleClient 
    };
}
