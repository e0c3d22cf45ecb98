namespace RallaRia.PridaLio
{
	using System;
	using System.Collections;
	using System.Data;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using RallaRia.RepresentationSystem;
	using RallaRia.UnitSystem;

	/// <summary>
	/// Starts the Rx Converter and holds the settings its forms share.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The template list: RallaRia.TemplateList.xml in the common application-data folder
		/// without its version folder, where MigrateTemplateList copies it.
		/// </summary>
		public static string TemplateListPath;

		/// <summary>
		/// The template row built by the edit form on Done, or null.
		/// </summary>
		public static DataRow TemplateRow;

		/// <summary>
		/// The name the edited row was saved under in the template list, or empty.
		/// </summary>
		public static string TemplateName = string.Empty;

		/// <summary>
		/// The category of the selected prescription type (ChemicalMass … SeedingCount), or empty.
		/// </summary>
		public static string CurrentCategory = string.Empty;

		/// <summary>
		/// The selected unit of the rates, or null.
		/// </summary>
		public static UnitOfMeasure CurrentUnitOfMeasure;

		/// <summary>
		/// The rate representation of the current category (the control rates that the converter
		/// uses for its prescription type), or null without a category.
		/// </summary>
		public static VariableRepresentation CurrentRepresentation
		{
			get
			{
				int domainTag;
				switch (CurrentCategory)
				{
					case "ChemicalMass":
					case "FertilizerMass":
						domainTag = 46;
						break;
					case "ChemicalVolume":
					case "FertilizerVolume":
						domainTag = 50;
						break;
					case "SeedingMass":
						domainTag = 56;
						break;
					case "SeedingCount":
						domainTag = 60;
						break;
					default:
						return null;
				}
				return RepresentationManager.Instance.Representations[domainTag] as VariableRepresentation;
			}
		}

		/// <summary>
		/// Finds the unit of the current representation shown under this label (its name or
		/// label), in the English or the metric units, and the system it belongs to.
		/// </summary>
		public static UnitOfMeasure GetUnitOfMeasure(string label, out UnitOfMeasureSystem unitOfMeasureSystem)
		{
			foreach (string systemId in new string[] { "umsEnglish", "umsMetric" })
			{
				unitOfMeasureSystem = UnitSystemManager.Instance.UnitOfMeasureSystems[systemId];
				ArrayList units = new ArrayList();
				units.Add(CurrentRepresentation.UnitOfMeasureDefaults[unitOfMeasureSystem].UnitOfMeasure);
				if (CurrentRepresentation.UnitOfMeasurePreferences[unitOfMeasureSystem] != null)
				{
					foreach (UnitOfMeasurePreference preference in CurrentRepresentation.UnitOfMeasurePreferences[unitOfMeasureSystem].Values)
					{
						units.Add(preference.UnitOfMeasure);
					}
				}
				foreach (UnitOfMeasure unit in units)
				{
					if (unit.Name == label || unit.Label == label)
					{
						return unit;
					}
				}
			}
			unitOfMeasureSystem = null;
			return null;
		}

		/// <summary>
		/// Writes an empty template list (with its schema) to TemplateListPath.
		/// </summary>
		public static void CreateTemplateList()
		{
			DataSet templateList = new DataSet("TemplateList");
			DataTable template = templateList.Tables.Add("Template");
			foreach (string column in new string[] { "Templatename", "RxColumn", "PrescriptionType", "Units", "DefaultRate", "LossOfGPSRate", "Category", "UOM", "UOMLabel" })
			{
				template.Columns.Add(column, typeof(string));
			}
			templateList.WriteXml(TemplateListPath, XmlWriteMode.WriteSchema);
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			TemplateListPath = Path.Combine(Regex.Replace(Application.CommonAppDataPath, @"\d*\.\d*\.\d*\.\d*", string.Empty), "RallaRia.TemplateList.xml");
			if (!File.Exists(TemplateListPath))
			{
				CreateTemplateList();
			}

			Application.Run(new MainForm());
		}
	}
}
