/*
 * Gives the program typed access to lookup tables and settings in a local SQL Server CE database
 * reached through db, and creates that schema when it is missing. Most lookups come in groups: a
 * _List method returns display names in a column aliased Nazwa, often with placeholder rows added,
 * while _getID turns a chosen name back into its key and _getName turns a key into text. Unknown
 * keys and names fall back to -1, "(brak)" or "(dowolna)", or to the zlaNazwa/zlyId pair, so a bad
 * value survives a name/id round trip. Product kinds are held in memory only. Document and
 * contractor settings are read as single scalar values.
 */
using System;
using System.Globalization;
using System.Data;
using System.Data.SqlServerCe;
using System.Collections;
using System.Windows.Forms;

using Obiekty;

namespace SubiektGTMobile.localDB
{
	/// <summary>
	/// Every instance runs createAllTables in its constructor, so any table these methods query
	/// exists by the time a caller can use the object.
	/// </summary>
	public class GTTablesLocal
	{
		private CultureInfo ci;
		/// <summary>
		/// Paired with zlaNazwa: each _getName that finds no row for an id other than its
		/// placeholder ids returns zlaNazwa, and each _getID that receives zlaNazwa returns this
		/// value without querying, keeping a broken reference apart from the ordinary -1.
		/// </summary>
		private int zlyId = -5;
		private string zlaNazwa = "! błąd słownika !";
		/// <summary>
		/// The one database every query, table check and seeding step in this class goes through.
		/// </summary>
		private DataBase db;

		/// <summary>
		/// Maps fixed product-kind codes to their labels, with -1 for "(wszystkie)"; it is built in
		/// code and never stored in the database.
		/// </summary>
		private Hashtable rodzajeTowarów=null;
		/// <summary>
		/// Holds the same five labels in the same order as rodzajeTowarów, in one column, for
		/// controls that need a DataTable.
		/// </summary>
		private DataTable rodzajeTowarowDataTable=null;

		public GTTablesLocal(DataBase db)
		{
			this.db = db;

			// Polish culture with a period instead of a comma as the decimal separator.
			ci = new CultureInfo("pl-PL");
			ci.NumberFormat.NumberDecimalSeparator = ".";

			// Runs before anything else in the constructor so that the first query made through
			// this object finds its tables.
			createAllTables();

			rodzajeTowarów = new Hashtable();
			rodzajeTowarów.Add(-1,"(wszystkie)");
			rodzajeTowarów.Add(1,"Towar");
			rodzajeTowarów.Add(2,"Usługa");
			rodzajeTowarów.Add(4,"Opakowanie");
			rodzajeTowarów.Add(8,"Komplet");

			rodzajeTowarowDataTable = new DataTable();
			rodzajeTowarowDataTable.Columns.Add("");
			rodzajeTowarowDataTable.Rows.Add("(wszystkie)");
			rodzajeTowarowDataTable.Rows.Add("Towar");
			rodzajeTowarowDataTable.Rows.Add("Usługa");
			rodzajeTowarowDataTable.Rows.Add("Opakowanie");
			rodzajeTowarowDataTable.Rows.Add("Komplet");
		}


		/// <summary>
		/// Returns the first row of pd__Dane. An empty table means the company data needed for
		/// printing is absent, so the method throws, and the message asks the user to log in again
		/// online.
		/// </summary>
		public DataRow DanePodmiotu_get()
		{
			DataTable pom = db.RunSqlQuery("select * from pd__Dane");
			if (pom.Rows.Count > 0) return pom.Rows[0];
			throw new Exception("Brak danych podmiotu wymaganych do wydruku. Należy zalogować się ponownie w trybie on-line");
		}

		/// <summary>
		/// Unboxes the scalar directly, so pd__Dane must contain a row and strategia must hold a
		/// non-null int, or the cast throws.
		/// </summary>
		public int DanePodmiotu_GetStrategiaSprzedazy()
		{
			return (int)this.db.RunSqlQueryScalar("select strategia from pd__Dane");
		}

		/// <summary>
		/// Like the strategy reader, this needs a row with a non-null bit value.
		/// </summary>
		public bool DanePodmiotu_GetPlatnosciOdroczone()
		{
			return (bool)this.db.RunSqlQueryScalar("select platnosciOdroczone from pd__Dane");
		}
		//*******************************************************************************
		// PORTY DRUKARKI
		//*******************************************************************************
		public DataTable PortyDrukarki_List()
		{
			return db.RunSqlQuery("select port_Nazwa AS Nazwa from sl_PortyDrukarki");
		}

		/// <summary>
		/// A name equal to zlaNazwa returns zlyId (-5) at once; any other name, null included, goes
		/// through the parameterised query, and a name with no row yields -1.
		/// </summary>
		public int PortyDrukarki_getID(string nazwa)
		{
			if (nazwa!=null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select port_Id from sl_PortyDrukarki where port_Nazwa=@nazwa", new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
			
		}

		/// <summary>
		/// An id with no row yields "(brak)" for -1 and zlaNazwa for anything else. For example, id
		/// 9 is not among the seeded printer types in createAllTables, so
		/// RodzajeDrukarki_getName(9) returns zlaNazwa, and RodzajeDrukarki_getID of that text
		/// returns -5.
		/// </summary>
		public string PortyDrukarki_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select port_Nazwa from sl_PortyDrukarki where port_Id=@id", new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}



		//*******************************************************************************
		// RODZAJ DRUKARKI
		//*******************************************************************************
		public DataTable RodzajeDrukarki_List()
		{
			return db.RunSqlQuery("select druk_Nazwa AS Nazwa from sl_Drukarki");
		}

		/// <summary>
		/// Same scheme as PortyDrukarki_getID: zlaNazwa gives -5, an unknown name gives -1, and
		/// otherwise the key of the first matching row is returned.
		/// </summary>
		public int RodzajeDrukarki_getID(string nazwa)
		{
			if (nazwa!=null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select druk_Id from sl_Drukarki where druk_Nazwa=@nazwa", new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
			
		}

		public string RodzajeDrukarki_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select druk_Nazwa from sl_Drukarki where druk_Id=@id", new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}

		//*******************************************************************************
		// RODZAJ UPRAWNIENIA
		//*******************************************************************************

		public string Uprawnienia_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select upr_Nazwa from sl_Uprawnienia where upr_Id=@id", new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				return "Brak uprawnienia nr "+id;
			}
			return (string) pd.Rows[0][0];
		}

		//*******************************************************************************
		// KATEGORIE
		//*******************************************************************************
		public DataTable Kategorie_List()
		{
			return db.RunSqlQuery("select kat_Nazwa AS Nazwa from sl_Kategorie");
		}

		public int Kategorie_getID(string nazwa)
		{
			if (nazwa!=null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select kat_Id from sl_Kategorie where kat_Nazwa=@nazwa", new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
			
		}

		public string Kategorie_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select kat_Nazwa from sl_Kategorie where kat_Id=@id", new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}
		
		//*******************************************************************************
		// RABAT
		//*******************************************************************************
		public DataTable Rabaty_List()
		{
			DataTable odp = db.RunSqlQuery("select rt_Nazwa AS Nazwa, rt_Procent AS Procent from sl_Rabat");
			DataTable odp2 = new DataTable();
			odp2.Columns.Add("Nazwa",typeof(string));
			foreach (DataRow dr in odp.Rows)
			{
				odp2.Rows.Add( dr[0].ToString() + " (" + dr[1].ToString() + "%)");
			}
			DataRow dr2 = odp2.NewRow();
			dr2[0] = "(brak)";
			odp2.Rows.InsertAt(dr2,0);
			
			return odp2;

		}

		/// <summary>
		/// Starts from the same "name (p%)" list with "(brak)" first, copies it, and inserts five
		/// fixed option rows at indices 1 to 5. Because each insert goes one position after the
		/// last, the result reads: "(brak)", "Podany ręcznie", "Do wartości", "Domyślny dla
		/// kontrahenta", "Domyślny dla towaru", "Promocja", and then the discounts in query order.
		/// </summary>
		public DataTable Rabaty_List2()
		{
			DataTable odp = db.RunSqlQuery("select rt_Nazwa AS Nazwa, rt_Procent AS Procent from sl_Rabat");
			DataTable odp2 = new DataTable();
			odp2.Columns.Add("Nazwa",typeof(string));
			foreach (DataRow dr in odp.Rows)
			{
				odp2.Rows.Add( dr[0].ToString() + " (" + dr[1].ToString() + "%)");
			}
			DataRow dr2 = odp2.NewRow();
			dr2[0] = "(brak)";
			odp2.Rows.InsertAt(dr2,0);
			{
				DataTable odp3 = new DataTable();
				odp3.Columns.Add("Nazwa",typeof(string));
				foreach (DataRow dr3 in odp2.Rows)
				{
					odp3.Rows.Add( dr3[0].ToString());
				}
				DataRow dr4 = odp3.NewRow();
				dr4[0] = "Podany ręcznie";
				odp3.Rows.InsertAt(dr4,1);
				dr4 = odp3.NewRow();
				dr4[0] = "Do wartości";
				odp3.Rows.InsertAt(dr4,2);
				dr4 = odp3.NewRow();
				dr4[0] = "Domyślny dla kontrahenta";
				odp3.Rows.InsertAt(dr4,3);
				dr4 = odp3.NewRow();
				dr4[0] = "Domyślny dla towaru";
				odp3.Rows.InsertAt(dr4,4);
				dr4 = odp3.NewRow();
				dr4[0] = "Promocja";
				odp3.Rows.InsertAt(dr4,5);
				return odp3;
			}

		}

		/// <summary>
		/// Takes a display string from the discount lists, cuts it at the last '(' and also drops
		/// the character before it, the space. For "ABC (5%)", '(' is at index 4, so Substring(0,
		/// 3) gives "ABC", and that is looked up. A name that starts with '(' has index 0, is left
		/// whole and usually matches nothing, giving -1; null gives -1 before any query.
		/// </summary>
		public int Rabaty_getID_bezNawiasu(string nazwa)
		{
			if (nazwa!=null && nazwa.Equals(zlaNazwa))
				return zlyId;

			if (nazwa == null) return -1;

			int i = nazwa.LastIndexOf('(');
			if (i>0)
			{
				nazwa = nazwa.Substring(0,i-1);
			}

			DataTable pd = db.RunSqlQuery("select rt_Id from sl_Rabat where rt_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		/// <summary>
		/// Expects the bare name as stored in rt_Nazwa; a "name (p%)" display string finds no match
		/// and returns -1.
		/// </summary>
		public int Rabaty_getID(string nazwa)
		{
			if (nazwa!=null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select rt_id from sl_Rabat where rt_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string Rabaty_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select rt_Nazwa from sl_Rabat where rt_id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}

		/// <summary>
		/// A missing id gives 0 rather than an error, so callers get a zero percent for "(brak)"
		/// (-1) or an unknown discount.
		/// </summary>
		public decimal Rabaty_getValue(int id)
		{
			DataTable pd = db.RunSqlQuery("select rt_Procent from sl_Rabat where rt_id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0) return 0m;

			return (decimal) pd.Rows[0][0];
		}

		//*******************************************************************************
		// VAT
		//*******************************************************************************

		public string VAT_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select vat_Nazwa from sl_StawkaVAT where vat_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}

		/// <summary>
		/// As with discounts, an unknown id gives a zero rate instead of throwing.
		/// </summary>
		public decimal VAT_getValue(int id)
		{
			DataTable pd = db.RunSqlQuery("select vat_Stawka from sl_StawkaVAT where vat_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count > 0)
				return (decimal) pd.Rows[0][0];

			return (decimal)0.0;
		}

		//*******************************************************************************
		// WOJEWODZTWO
		//*******************************************************************************
		public DataTable Wojewodztwa_List()
		{
            DataTable odp_1 = db.RunSqlQuery("select woj_Nazwa AS Nazwa from sl_Wojewodztwo");
			odp_1.Rows.Add("(brak)");
			return odp_1;

		}

		public int Wojewodztwa_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select woj_Id from sl_Wojewodztwo where woj_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;

            return (int)pd.Rows[0][0]; 
		}

		public string Wojewodztwa_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select woj_Nazwa from sl_Wojewodztwo where woj_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}



		//*******************************************************************************
		// PANSTWO
		//*******************************************************************************
		public DataTable Panstwa_List()
		{
			DataTable odp = db.RunSqlQuery("select pa_Nazwa AS Nazwa from sl_Panstwo");
			odp.Rows.Add("(brak)");
			return odp;
		}

		/// <summary>
		/// Reads a single scalar instead of a table; both a null result and DBNull are treated as
		/// not found and mapped to -1.
		/// </summary>
		public int Panstwa_getID(string nazwa)
		{
			if (nazwa != null && nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			object id = db.RunSqlQueryScalar("select pa_Id from sl_Panstwo where pa_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (id == null || id == DBNull.Value) return -1;
			return (int)id;
		}

		public string Panstwa_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select pa_Nazwa from sl_Panstwo where pa_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}	

		//*******************************************************************************
		// TOWAR GRUPY
		//*******************************************************************************

		public DataTable TowarGrupy_List()
		{
			DataTable odp = db.RunSqlQuery("select grt_Nazwa AS Nazwa from sl_GrupaTw");
			odp.Rows.Add("(dowolna)");
			odp.Rows.Add("(brak)");
			return odp;
		}

		/// <summary>
		/// "(brak)" is answered as -2 without a query. null and names with no row give -1, which
		/// TowarGrupy_getName shows as "(dowolna)". For example, "(brak)" becomes -2 and then
		/// "(brak)" again.
		/// </summary>
		public int TowarGrupy_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			if(nazwa == null) return -1;
			if(nazwa.Equals("(dowolna")) return -1;
			if(nazwa.Equals("(brak)")) return -2;

			DataTable pd = db.RunSqlQuery("select grt_Id from sl_GrupaTw where grt_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		/// <summary>
		/// The placeholder ids are checked only after the query finds no row, so a real group
		/// stored with id -1 or -2 would take precedence.
		/// </summary>
		public string TowarGrupy_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select grt_Nazwa from sl_GrupaTw where grt_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(dowolna)";
				if (id == -2) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}

		//*******************************************************************************
		// RODZAJ KONTAKTU
		//*******************************************************************************
		public DataTable RodzajKontaktu_List()
		{
			DataTable odp = db.RunSqlQuery("select rk_Nazwa AS Nazwa from sl_RodzajKontaktu");
			odp.Rows.Add("(brak)");
			

			return odp;
		}

		public int RodzajKontaktu_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select rk_Id from sl_RodzajKontaktu where rk_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string RodzajKontaktu_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select rk_Nazwa from sl_RodzajKontaktu where rk_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}

		//*******************************************************************************
		// KONTRAHENT GRUPY
		//*******************************************************************************

		public DataTable GrupyKh_List()
		{
			DataTable odp = db.RunSqlQuery("select grk_Nazwa AS Nazwa from sl_GrupaKh");
			odp.Rows.Add("(brak)");
			odp.Rows.Add("(dowolna)");

			return odp;
		}

		/// <summary>
		/// "(dowolna)" and null map to -1 and "(brak)" to -2 before any query; grk_Nazwa is
		/// declared UNIQUE, so the lookup matches at most one row.
		/// </summary>
		public int GrupyKh_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			if(nazwa == null) return -1;
			if(nazwa.Equals("(dowolna)")) return -1;
			if(nazwa.Equals("(brak)")) return -2;

			DataTable pd = db.RunSqlQuery("select grk_Id from sl_GrupaKh where grk_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string GrupyKh_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select grk_Nazwa from sl_GrupaKh where grk_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(dowolna)";
				if (id == -2) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}	

		//*******************************************************************************
		// KONTRAHENT CECHY
		//*******************************************************************************

		public DataTable CechyKh_List()
		{
			DataTable odp = db.RunSqlQuery("select ckh_Nazwa AS Nazwa from sl_CechaKh");
			odp.Rows.Add("(dowolna)");
			
			return odp;
		}

		public int CechyKh_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select ckh_Id from sl_CechaKh where ckh_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string CechyKh_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select ckh_Nazwa from sl_CechaKh where ckh_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(dowolna)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}	

		//*******************************************************************************
		// CechyTw
		//*******************************************************************************

		public DataView CechyTw_List()
		{
			DataTable odp = db.RunSqlQuery("select ctw_Nazwa AS Nazwa from sl_CechyTw");
			odp.Rows.Add("(brak)");

			return new DataView(odp);
		}

        public int CechyTw_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select ctw_Id from sl_CechyTw where ctw_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string CechyTw_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select ctw_Nazwa from sl_CechyTw where ctw_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}	

		//*******************************************************************************
		// PoziomyCen
		//*******************************************************************************
		public DataTable PoziomyCen_List()
		{
			return db.RunSqlQuery("select cena_Nazwa AS Nazwa from sl_PoziomyCen WHERE cena_Widoczna=1");
		}

        /// <summary>
        /// Collects the boxed id values as the query returns them, one per visible level.
        /// </summary>
        public ArrayList PoziomyCen_GetIds() {
            DataTable odp = db.RunSqlQuery("select cena_Id AS Id from sl_PoziomyCen WHERE cena_Widoczna=1");
            ArrayList ids = new ArrayList();
            foreach (DataRow dr in odp.Rows) {
                ids.Add(dr[0]);
            }

            return ids;

        }


		/// <summary>
		/// Looks levels up by name whether or not they are visible, so a hidden level still
		/// resolves to its id.
		/// </summary>
		public int PoziomyCen_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select cena_Id from sl_PoziomyCen where cena_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string PoziomyCen_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select cena_Nazwa from sl_PoziomyCen where cena_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}

        /// <summary>
        /// MIN always yields one row, so indexing row 0 is valid; with no visible level the value
        /// is DBNull and Convert.ToInt32 throws.
        /// </summary>
        public int PoziomyCen_GetMinId() {
            DataTable odp = db.RunSqlQuery("select min(cena_Id) from sl_PoziomyCen WHERE cena_Widoczna=1");
            
            return Convert.ToInt32(odp.Rows[0][0]);
        }

        /// <summary>
        /// A missing level or a null flag is reported as not visible.
        /// </summary>
        public bool PoziomyCen_widoczna(int cena_Id) {
            object pd = db.RunSqlQueryScalar("select cena_Widoczna from sl_PoziomyCen where cena_Id=@id", new SqlCeParameter("@id", cena_Id));
            if (pd == null || pd == DBNull.Value) return false;
            return (bool)pd;


        }

		//*******************************************************************************
		// Towar Nazwy Wlasne
		//*******************************************************************************
		public int TowarNazwyWlasne_getID(string nazwa)
		{
			if (nazwa != null && nazwa.Equals(zlaNazwa))
				return zlyId;

			DataTable pd = db.RunSqlQuery("select nw_Id from sl_TowarNazwyWlasne where nw_Nazwa=@nazwa",new SqlCeParameter("@nazwa",nazwa));
			if (pd.Rows.Count == 0) return -1;
			return (int) pd.Rows[0][0];
		}

		public string TowarNazwyWlasne_getName(int id)
		{
			DataTable pd = db.RunSqlQuery("select nw_Nazwa from sl_TowarNazwyWlasne where nw_Id=@id",new SqlCeParameter("@id",id));
			if (pd.Rows.Count == 0)
			{
				if (id == -1) return "(brak)";
				return zlaNazwa;
			}
			return (string) pd.Rows[0][0];
		}




		//*******************************************************************************
		// Rodzaje Towaru
		//*******************************************************************************

		public DataTable RodzajeTowarow_List()
		{
			return this.rodzajeTowarowDataTable;
		}

		/// <summary>
		/// Does a linear search of the hashtable values. A null or unknown name matches nothing and
		/// returns -1, which is also the code for "(wszystkie)", so the two cannot be told apart.
		/// </summary>
		public int RodzajeTowaru_getID(string nazwa)
		{
			foreach (int id in rodzajeTowarów.Keys)
				if (((string) rodzajeTowarów[id]).Equals(nazwa))
					return id;

			return -1;
		}

		/// <summary>
		/// The Hashtable indexer returns null for a missing key, so an unknown code yields null
		/// rather than zlaNazwa.
		/// </summary>
		public string RodzajeTowaru_getNazwa(int id)
		{
			return (string) rodzajeTowarów[id];
		}

		//*******************************************************************************
		// Parametry dokumentu
		//*******************************************************************************

		public DataTable DokumentParameters_GetAll(DokumentEnum dokenum)
		{
			int typ = Dokument.GetTyp(dokenum);
			int podtyp = Dokument.GetPodtyp(dokenum);

			return this.db.RunSqlQuery("select * from dok_Parametry where Typ=@typ and Podtyp=@podtyp",new SqlCeParameter("@typ",typ),new SqlCeParameter("@podtyp",podtyp));
		}

		/// <summary>
		/// Unboxes the scalar as int, so a matching dok_Parametry row must exist; the column itself
		/// defaults to 0.
		/// </summary>
		public int DokumentParameters_GetKontrolaWart(DokumentEnum dokenum)
		{
			int typ = Dokument.GetTyp(dokenum);
			int podtyp = Dokument.GetPodtyp(dokenum);

			return (int)this.db.RunSqlQueryScalar("select KontrolaWart from dok_Parametry where Typ=@typ and Podtyp=@podtyp",new SqlCeParameter("@typ",typ),new SqlCeParameter("@podtyp",podtyp));
		}

		/// <summary>
		/// Prog defaults to -1 in the table definition; the result must still come from an existing
		/// row.
		/// </summary>
		public int DokumentParameters_GetKontrolaWartProg(DokumentEnum dokenum)
		{
			int typ = Dokument.GetTyp(dokenum);
			int podtyp = Dokument.GetPodtyp(dokenum);

			return (int)this.db.RunSqlQueryScalar("select Prog from dok_Parametry where Typ=@typ and Podtyp=@podtyp",new SqlCeParameter("@typ",typ),new SqlCeParameter("@podtyp",podtyp));
		}

		/// <summary>
		/// WartoscProgu is a money column that defaults to 0, and it is unboxed as decimal.
		/// </summary>
		public decimal DokumentParameters_GetKontrolaWartWartoscProgu(DokumentEnum dokenum)
		{
			int typ = Dokument.GetTyp(dokenum);
			int podtyp = Dokument.GetPodtyp(dokenum);

			return (decimal)this.db.RunSqlQueryScalar("select WartoscProgu from dok_Parametry where Typ=@typ and Podtyp=@podtyp",new SqlCeParameter("@typ",typ),new SqlCeParameter("@podtyp",podtyp));
		}

		//*******************************************************************************
		// Parametry kontrahentów
		//*******************************************************************************

		public enum Akcja
		{
			BRAK,
			OSTRZEZENIE,
			BLOKADA
		}

		/// <summary>
		/// kh_Parametry is created without rows, so these readers need a row to be written before
		/// they are called, or the cast fails.
		/// </summary>
		public Akcja ParametryKontrahentow_WarunkiKredytowe_przekroczenieLiczbyKredytowanychDok()
		{
			return (Akcja)this.db.RunSqlQueryScalar("select khp_AkcjaLiczba from kh_Parametry");
		}

		public Akcja ParametryKontrahentow_WarunkiKredytowe_przekroczenieMaxWartCalegoKred()
		{
			return (Akcja)this.db.RunSqlQueryScalar("select khp_AkcjaWszystkie from kh_Parametry");
		}

		public Akcja ParametryKontrahentow_WarunkiKredytowe_przekroczenieMaxWartDlaJednegoDok()
		{
			return (Akcja)this.db.RunSqlQueryScalar("select khp_AkcjaJeden from kh_Parametry");
		}

		/// <summary>
		/// Like the other kh_Parametry readers, this needs a row with a non-null value in the
		/// column.
		/// </summary>
		public int ParametryKontrahentow_maxLiczbaDokKred()
		{
			return (int)this.db.RunSqlQueryScalar("select khp_MaxDokKred from kh_Parametry");
		}

		public decimal ParametryKontrahentow_maxWartKred()
		{
			return (decimal)this.db.RunSqlQueryScalar("select khp_MaxWartKred from kh_Parametry");
		}

		public decimal ParametryKontrahentow_maxWartoscDokKred()
		{
			return (decimal)this.db.RunSqlQueryScalar("select khp_MaxWartDokKred from kh_Parametry");
		}

		/// <summary>
		/// Reads the bit column as bool, under the same single-row condition.
		/// </summary>
		public bool ParametryKontrahentow_pozwolenieNaKredytK()
		{
			return (bool) this.db.RunSqlQueryScalar("select khp_ZezwalajOdroczone from kh_Parametry");
		}

		//*******************************************************************************
		// METODY PRYWATNE
		//*******************************************************************************

		private void createAllTables()
		{
			if (!db.tableExists("pd__Dane"))
			{
				// pd__Dane has no key; DanePodmiotu_get reads only its first row.
				db.createTable("pd__Dane",
					"nazwa nvarchar(255)",
					"adres nvarchar(255)",
					"kod nvarchar(10)",
					"miasto nvarchar(255)",
					"telefon nvarchar(255)",
					"nip nvarchar(20)",
					"rachunek nvarchar(255)",
					"bank nvarchar(255)",
					"uzytkownik nvarchar(255)",
                    "strategia int",
                    "platnosciOdroczone bit"
					);
			}
			
			// rt_Procent is money and NOT NULL, which lets Rabaty_getValue unbox it as decimal
			// without a null check.
			if (!db.tableExists("sl_Rabat"))
			{
				db.createTable("sl_Rabat",
					"rt_id int PRIMARY KEY",
					"rt_Nazwa nvarchar(50) NULL",
					"rt_Procent money NOT NULL");
			}


			if (!db.tableExists("sl_StawkaVAT"))
			{
				db.createTable("sl_StawkaVAT",
					"vat_Id int PRIMARY KEY",
					"vat_Nazwa nvarchar(50) NOT NULL",
					"vat_Stawka money NOT NULL");
			}


			if (!db.tableExists("sl_Wojewodztwo"))
			{
				db.createTable("sl_Wojewodztwo",
					"woj_Id int PRIMARY KEY",
					"woj_Nazwa nvarchar(50) NOT NULL"
					);
			}

			if (!db.tableExists("sl_Panstwo"))
			{
				db.createTable("sl_Panstwo",
					"pa_Id int PRIMARY KEY",
					"pa_Nazwa nvarchar(50) NOT NULL"
					);
			}


			if (!db.tableExists("sl_GrupaTw"))
			{
				db.createTable("sl_GrupaTw",
					"grt_Id int PRIMARY KEY",
					"grt_Nazwa nvarchar(50) NOT NULL"
					);
			}

			if (!db.tableExists("sl_RodzajKontaktu"))
			{
				db.createTable("sl_RodzajKontaktu",
					"rk_Id int PRIMARY KEY",
					"rk_Nazwa NVARCHAR(50)"
					);
			}

			if (!db.tableExists("sl_GrupaKh"))
			{
				db.createTable("sl_GrupaKh",
					"grk_Id int PRIMARY KEY",
					"grk_Nazwa NVARCHAR(50) UNIQUE"
					);
			}

			if (!db.tableExists("sl_CechaKh"))
			{
				db.createTable("sl_CechaKh",
					"ckh_Id int PRIMARY KEY",
					"ckh_Nazwa NVARCHAR(50)"
					);
			}

			if (!db.tableExists("sl_TowarNazwyWlasne"))
			{
				db.createTable("sl_TowarNazwyWlasne",
					"nw_Id int PRIMARY KEY",
					"nw_Nazwa NVARCHAR(50) NOT NULL"
					);
			}

			// cena_Widoczna defaults to 1, so levels inserted without the flag are listed as
			// visible.
			if (!db.tableExists("sl_PoziomyCen"))
			{
				db.createTable("sl_PoziomyCen",
					"cena_Id int PRIMARY KEY",
					"cena_Nazwa nvarchar(50) NOT NULL",
                    "cena_Widoczna bit not null default 1"
					);
			}


			if (!db.tableExists("sl_CechyTw"))
			{
				db.createTable("sl_CechyTw",
					"ctw_Id int PRIMARY KEY",
					"ctw_Nazwa nvarchar(50) NOT NULL"
					);		
			}

			if (!db.tableExists("sl_Kategorie"))
			{
				db.createTable("sl_Kategorie",
					"kat_Id int PRIMARY KEY",
					"kat_Nazwa nvarchar(50) NOT NULL"
					);		
			}

			if (!db.tableExists("sl_Kredyt"))
			{
				db.createTable("sl_Kredyt",
					"kr_Id int PRIMARY KEY",
					"kr_Nazwa nvarchar(50) NULL",
                    "kr_Okres int NOT NULL"
					);		
			}

            // Defaults give KontrolaWart 0, Prog -1 and WartoscProgu 0, so the DokumentParameters
            // readers get those values when a row leaves the columns unset.
            if (!db.tableExists("dok_Parametry")) {
                db.createTable("dok_Parametry",
                    "Typ INT NOT NULL",
                    "Podtyp INT NOT NULL DEFAULT 0",
                    "Kategoria INT NULL",
                    "Tytul nvarchar(254) NULL",
                    "Podtytul nvarchar(254) NULL",
                    "MscWyst nvarchar(254) NULL",
                    "CenyPoziom INT NULL",
                    "CenyTyp INT NULL",
                    "KontrolaWart INT NOT NULL DEFAULT 0",
                    "Prog INT NOT NULL DEFAULT -1",
                    "WartoscProgu money NOT NULL DEFAULT 0"
                    );
            }



			if (!db.tableExists("sl_Drukarki"))
			{
				// Table creation and the fixed rows run in one transaction; on any error the catch
				// rolls back and rethrows, so the constructor fails rather than continuing.
				try
				{
					db.BeginTransaction();
					db.createTable("sl_Drukarki",
						"druk_Id int PRIMARY KEY",
						"druk_Nazwa nvarchar(50) NOT NULL"
						);		
                    
					// These ids (0 to 8, 10 and 11) are the only printer types
					// RodzajeDrukarki_getName can resolve; any other id, such as 9, gets zlaNazwa.
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (0,'HP PCL')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (1,'Epson ESC/P 2')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (2,'Epson Stylus COLOR')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (3,'PocketJet II')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (4,'PocketJet 200')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (5,'Canon BJ (300dpi)')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (6,'Canon BJ (360dpi)')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (7,'Amtech')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (8,'Epson LX (9-pin)')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (10,'MTE W40')");
					db.RunSQLNonQuery("insert into sl_Drukarki(druk_Id,druk_Nazwa) values (11,'Canon iP90')");
					db.CommitTransaction();
                }
				catch
				{
					db.RollBack();
					throw;
				}
			}

			if (!db.tableExists("sl_PortyDrukarki"))
			{
				// Built the same way as sl_Drukarki, with each port seeded under a fixed id; the
				// ids are not in name order.
				try
				{
					db.BeginTransaction();
					db.createTable("sl_PortyDrukarki",
						"port_Id int PRIMARY KEY",
						"port_Nazwa nvarchar(50) NOT NULL"
						);		
                    
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (0,'Podczerwień')");
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (10,'Drukarka sieciowa')");					
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (1,'COM1')");
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (2,'COM2')");
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (3,'COM3')");
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (4,'COM4')");
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (5,'COM5')");
					db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (6,'COM6')");
                    db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (7,'COM7')");
                    db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (8,'COM8')");
                    db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (11,'COM9')");
                    db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (12,'COM10')");
                    db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (13,'COM11')");
                    db.RunSQLNonQuery("insert into sl_PortyDrukarki(port_Id,port_Nazwa) values (14,'COM12')");
                    db.CommitTransaction();
				}
				catch
				{
					db.RollBack();
					throw;
				}
			}

			// Only the permissions seeded here have names; Uprawnienia_getName describes any other
			// id by its number.
			if(!db.tableExists("sl_Uprawnienia"))
			{
				try
				{
					db.BeginTransaction();
					db.createTable("sl_Uprawnienia",
						"upr_Id int PRIMARY KEY",
						"upr_Nazwa nvarchar(100) NOT NULL"
						);		
                    
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1004,'Dokumenty - Wywołaj skutek magazynowy')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1005,'Dokumenty - Cofnij skutek magazynowy')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1014,'Dokumenty - Zmiana daty wystawienia')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1015,'Dokumenty - Zmiana poziomu i rodzaju cen')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1017,'Dokumenty - Zmiana rabatu')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1018,'Dokumenty - Zmiana cen i wartości pozycji')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1022,'Dokumenty - Zmiana skutku magazynowego')");
					
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1105,'Faktury sprzedaży - Popraw')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1102,'Faktury sprzedaży - Dodaj fakturę sprzedaży')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1104,'Faktury sprzedaży - Dodaj rachunek sprzedaży')");
					
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1119,'Sprzedaż detaliczna - Popraw')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1116,'Sprzedaż detaliczna - Dodaj paragon')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1117,'Sprzedaż detaliczna - Dodaj paragon imienny')");
					
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1143,'Zamówienia od klientów - Popraw')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1142,'Zamówienia od klientów - Dodaj')");
					
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1159,'Wydania magazynowe - Popraw')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1155,'Wydania magazynowe - Dodaj wydanie zewnętrzne')");
					
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1168,'Przyjęcia magazynowe - Popraw')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1165,'Przyjęcia magazynowe - Dodaj przyjęcie zewnętrzne')");

					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1202,'Dokumenty kasowe - Dodaj KP')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1203,'Dokumenty kasowe - Popraw KP')");

					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1302,'Kontrahenci - Dodaj/Powiel')");
					db.RunSQLNonQuery("insert into sl_Uprawnienia(upr_Id,upr_Nazwa) values (1303,'Kontrahenci - Popraw')");

					db.CommitTransaction();
                }
				catch
				{
					db.RollBack();
					throw;
				}				
			}

			// Only the schema is created here, without a row, unlike the seeded lookup tables
			// above.
			if (!db.tableExists("kh_Parametry"))
			{
				db.createTable("kh_Parametry",
					"khp_SymbolAuto bit",
					"khp_AkcjaLiczba int",
					"khp_AkcjaJeden int",
					"khp_AkcjaWszystkie int",
					"khp_AkcjaSpoznienie int",
					"khp_ZezwalajOdroczone bit",
					"khp_MaxDokKred int",
					"khp_MaxWartDokKred money",
					"khp_MaxWartKred money",
					"khp_MaxDniSp int"
					);		
			}


		}
	}
}
