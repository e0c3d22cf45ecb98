namespace RallaRia.EIC.ModelsImpl.GSx.VarietyLocator {
    #region Using .............................................................................................

    using System;

    using Models.GSx.Common;
    using System.Xml.XPath;
    #endregion

    /// <summary>
    /// Card format for the exported data to minimize expected card size.
    /// </summary>
    public enum CardFormat {
        /// <summary>
        /// Multi client.
        /// </summary>
        MultiClient,
        /// <summary>
        /// Single client.
        /// </summary>
        SingleClient
    };
}
