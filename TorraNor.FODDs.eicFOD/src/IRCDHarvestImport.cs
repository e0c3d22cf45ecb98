/*
 * Declares a contract for a reader that holds a name/value parameter set, reads and saves it,
 * loads device properties, validates a folder and reads files.
 */
using System.Collections.Specialized;
using System.Xml.XPath;
using System.Windows.Forms;

using TorraNor.COM.FODM;
using TorraNor.COM.UOM;

namespace TorraNor.FODDs.eicFOD
	{
	internal interface IRCDHarvestImport
		{
		NameValueCollection	Parameters
			{
			get;
			}

		void				ReadParameters();
		void				SaveParameters();

		bool				LoadDeviceProperties(IfoDeviceLoader loader);
		bool				ValidateFolder(IfoDeviceLoader loader, string folder, IfoCallBack callback);
		bool				ReadFiles(IfoSummaryLoader loader, IfoFiles files, IfoCallBack callback);
		}
	}
