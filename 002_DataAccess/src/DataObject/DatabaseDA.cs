/*
 * Builds the inherited ConnectionString from a provider, a data source, a password and an SSPI
 * flag, and leaves it empty if CheckForInstalledProvider rejects the provider. Jet and ACE
 * providers get a provider-style string with a database password. Any other value is treated as a
 * server name, using a trusted connection when sdbSSPI is "1" and otherwise a fixed user id with
 * the password.
 */
using System.Data.OleDb;

using DataAccess.Base;

namespace DataObject
{
	/// <summary>
	/// Builds the connection string for the database.
	/// </summary>
	public class DatabaseDA: DataAccessBase
	{
		// default constructor
		public DatabaseDA()
		{
		}
	// constructor with init DatabaseObject
		public DatabaseDA(string sProvider, string sDatasource, string sPassword, string sdbSSPI )
		{
			if (CheckForInstalledProvider(sProvider))
			{
				// Padding to 19 characters keeps Substring from throwing on shorter names.
				// Comparing only the first 19 characters lets provider names with any suffix after
				// these prefixes, such as a version, select the matching case.
				switch (sProvider.PadRight(19).Substring(0, 19))
				{
					case "Microsoft.Jet.OLEDB":
						ConnectionString = string.Format("Provider={0};Data Source={1};Jet OLEDB:Database Password={2}", sProvider, sDatasource, sPassword);
						break;
					case "Microsoft.ACE.OLEDB":
						ConnectionString = string.Format("Provider={0};Data Source={1};Jet OLEDB:Database Password={2}", sProvider, sDatasource, sPassword);
						break;
					default:
						{
							if ( sdbSSPI == "1" )
								ConnectionString = string.Format("Server={0};Database={1};Trusted_Connection=True;", sProvider,sDatasource);
							else
								ConnectionString = string.Format("Server={0};Database={1};User Id={2};Password={3};", sProvider, sDatasource, "sa", sPassword);

							break;
						}
				}
			}
			else
			{
				ConnectionString = string.Empty;
			}
		}
	}
}
