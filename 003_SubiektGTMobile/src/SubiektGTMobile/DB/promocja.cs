/*
 * Finds the discount for one item sold to one customer at a given price level and date, using the
 * promotion tables in a local SQL Server CE database. It also creates those three tables at
 * construction when they are missing. GetRabat first walks a chain of group-based promotions, from
 * most specific to least, where -2 in a group column stands for any group, and it stops at the
 * first level that returns a value. It then checks three kinds of list-based promotions, joined
 * through dok_promocjaTowar and/or dok_promocjaKontrahent, and each one replaces the result only
 * when it is larger. Every query counts only active promotions with the requested price level
 * whose pc_Od to pc_Do range contains the date.
 */
using System;
using System.Data.SqlServerCe;

namespace SubiektGTMobile.localDB
{
    public class PromocjaLocal
    {
        /// <summary>
        /// Database wrapper passed in by the caller; every table check, table creation and query
        /// goes through it.
        /// </summary>
        private DataBase db;

        public PromocjaLocal(DataBase db)
        {
            this.db = db;

            // Tables are ensured before any query, so GetRabat can run against a fresh database
            // and simply get no rows.
            createAllTables();
        }

        public decimal GetRabat(int twId, int khId, int twGrupa, int khGrupa, int poziomCeny, DateTime data)
        {
            // Stays 0 when none of the queries finds a matching promotion.
            decimal rabat = 0;
            // Level 1 of the group chain: exact item group and exact customer group, with no item
            // or customer lists. MAX over zero rows gives SQL NULL, which comes back as
            // DBNull.Value.
            object result = db.RunSqlQueryScalar("SELECT MAX(pc_rabat)" +
                " FROM dok_promocja WHERE pc_TwGrId = @TwGrId" +
                " AND pc_KhGrId = @KhGrId" +
                " AND pc_CenyPoziom = @CenyPoziom" +
                " AND pc_NieAktywna = 0" +
                " AND pc_Od<=@data1 " +
                " AND @data2<=pc_Do" +
                " AND pc_WyborTw = 0" +
                " AND pc_WyborKh = 0",
                new SqlCeParameter("@TwGrId", twGrupa),
                new SqlCeParameter("@KhGrId", khGrupa),
                new SqlCeParameter("@CenyPoziom", poziomCeny),
                new SqlCeParameter("@data1", data),
                new SqlCeParameter("@data2", data)
            );

            // A non-null value means a row matched at this level, so the broader levels are
            // skipped even if they hold a larger discount.
            if (result != null && result != DBNull.Value)
            {
                rabat = (decimal)result;
            }
            else
            {
                // Level 2: this item group, promotion valid for any customer group (-2).
                result = db.RunSqlQueryScalar("SELECT MAX(pc_rabat)" +
                " FROM dok_promocja WHERE pc_TwGrId = @TwGrId" +
                " AND pc_KhGrId=-2" +
                " AND pc_CenyPoziom = @CenyPoziom" +
                " AND pc_NieAktywna = 0" +
                " AND pc_Od<=@data1" +
                " AND @data2<=pc_Do" +
                " AND pc_WyborTw = 0" +
                " AND pc_WyborKh = 0",
                new SqlCeParameter("@TwGrId", twGrupa),
                
                new SqlCeParameter("@CenyPoziom", poziomCeny),
                new SqlCeParameter("@data1", data),
                new SqlCeParameter("@data2", data)
                );
                if (result != null && result != DBNull.Value)
                {
                    rabat = (decimal)result;
                }
                else
                {
                    // Level 3: any item group (-2), this customer group.
                    result = db.RunSqlQueryScalar("SELECT MAX(pc_rabat)" +
                    " FROM dok_promocja WHERE pc_TwGrId=-2" +
                    " AND pc_KhGrId = @KhGrId" +
                    " AND pc_CenyPoziom = @CenyPoziom" +
                    " AND pc_NieAktywna = 0" +
                    " AND pc_Od<= @data1" +
                    " AND @data2<=pc_Do" +
                    " AND pc_WyborTw = 0" +
                    " AND pc_WyborKh = 0",
                    
                    new SqlCeParameter("@KhGrId", khGrupa),
                    new SqlCeParameter("@CenyPoziom", poziomCeny),
                    new SqlCeParameter("@data1", data),
                    new SqlCeParameter("@data2", data)
                    );
                    if (result != null && result != DBNull.Value)
                    {
                        rabat = (decimal)result;
                    }
                    else
                    {
                        // Level 4: promotions for any item group and any customer group.
                        result = db.RunSqlQueryScalar("SELECT MAX(pc_rabat)" +
                        " FROM dok_promocja WHERE pc_TwGrId=-2" +
                        " AND pc_KhGrId=-2" +
                        " AND pc_CenyPoziom = @CenyPoziom" +
                        " AND pc_NieAktywna = 0" +
                        " AND pc_Od<=@data1" +
                        " AND @data2<=pc_Do" +
                        " AND pc_WyborTw = 0" +
                        " AND pc_WyborKh = 0",
                        
                        new SqlCeParameter("@CenyPoziom", poziomCeny),
                        new SqlCeParameter("@data1", data),
                        new SqlCeParameter("@data2", data)
                        );
                        if (result != null && result != DBNull.Value)
                            rabat = (decimal)result;
                    }
                }
            }

            // Promotions that list both specific items and specific customers; a row counts only
            // if it joins to both this item and this customer. Example: the group chain gave 5 and
            // this query gives 8, so the result becomes 8; if it gave 3, 5 would stay.
            result = db.RunSqlQueryScalar(
                "SELECT MAX(pc_rabat)" +
                " FROM dok_promocja, dok_promocjaTowar, dok_promocjaKontrahent" +
                " WHERE pc_Id = pct_IdPromocja" +
                " AND pc_Id = pck_IdPromocja" +
                " AND pct_IdTowaru = @TowId" +
                " AND pck_IdKontrahent = @KhId" +
                " AND pc_CenyPoziom = @CenyPoziom" +
                " AND pc_NieAktywna = 0" +
                " AND pc_Od<=@data1" +
                " AND @data2<=pc_Do" +
                " AND pc_WyborTw <> 0" +
                " AND pc_WyborKh <> 0",
                    new SqlCeParameter("@TowId", twId),
                    new SqlCeParameter("@KhId", khId),
                    new SqlCeParameter("@CenyPoziom", poziomCeny),
                    new SqlCeParameter("@data1", data),
                    new SqlCeParameter("@data2", data)
                    );

            if ((result != DBNull.Value) && (decimal)result > rabat)
                    rabat = (decimal)result;

            // Promotions that list specific items but select customers by group: this item must be
            // listed, and the customer group must match or be -2.
            result = db.RunSqlQueryScalar(
                "SELECT MAX(pc_rabat)" +
                " FROM dok_promocja, dok_promocjaTowar" +
                " WHERE pc_Id = pct_IdPromocja" +
                " AND pct_IdTowaru = @TowId" +
                " AND ((pc_KhGrId = @KhGrId) OR (pc_KhGrId=-2))" +
                "AND pc_CenyPoziom = @CenyPoziom" +
                " AND pc_NieAktywna = 0" +
                " AND pc_Od<=@data1" +
                " AND @data2<=pc_Do" +
                " AND pc_WyborTw <> 0" +
                " AND pc_WyborKh = 0",
                    new SqlCeParameter("@TowId", twId),
                    new SqlCeParameter("@KhGrId", khGrupa),
                    new SqlCeParameter("@CenyPoziom", poziomCeny),
                    new SqlCeParameter("@data1", data),
                    new SqlCeParameter("@data2", data)
                    );

            if ((result != DBNull.Value) && (decimal)result > rabat)
                rabat = (decimal)result;

            // Promotions that list specific customers but select items by group: this customer
            // must be listed, and the item group must match or be -2.
            result = db.RunSqlQueryScalar(
                "SELECT MAX(pc_rabat)" +
                " FROM dok_promocja, dok_promocjaKontrahent" +
                " WHERE pc_Id = pck_IdPromocja" +
                " AND pck_IdKontrahent = @KhId" +
                " AND ((pc_TwGrId = @TwGrId) OR (pc_TwGrId=-2))" +
                " AND pc_CenyPoziom = @CenyPoziom" +
                " AND pc_NieAktywna = 0" +
                " AND pc_Od<=@data1" +
                " AND @data2<=pc_Do" +
                " AND pc_WyborTw = 0" +
                " AND pc_WyborKh <> 0",
                    new SqlCeParameter("@KhId", khId),
                    new SqlCeParameter("@TwGrId", twGrupa),
                    new SqlCeParameter("@CenyPoziom", poziomCeny),
                    new SqlCeParameter("@data1", data),
                    new SqlCeParameter("@data2", data)
                    );

            if ((result != DBNull.Value) && (decimal)result > rabat)
                rabat = (decimal)result;

            // The result is the larger of the group-chain value and the three list-based values,
            // or 0 if nothing matched.
            return rabat;
        }

        /// <summary>
        /// Each table is created only when tableExists reports it absent, so building the object
        /// again keeps existing rows. Column names must match those used in GetRabat's queries.
        /// </summary>
        private void createAllTables()
        {
            if (!db.tableExists("dok_Promocja"))
            {
                db.createTable("dok_Promocja",
                    "pc_Id int",
                    "pc_Rabat money",
                    "pc_Nazwa nvarchar(50)",
                    "pc_TwGrId int",
                    "pc_KhGrId int",
                    "pc_CenyPoziom int",
                    "pc_NieAktywna bit",
                    "pc_Od datetime",
                    "pc_Do datetime",
                    "pc_WyborTw bit",
                    "pc_WyborKh bit"
                    );
            }

            if (!db.tableExists("dok_PromocjaKontrahent"))
            {
                db.createTable("dok_PromocjaKontrahent",

                    "pck_Id int",
                    "pck_IdPromocja int",
                    "pck_IdKontrahent int");
            }

            if (!db.tableExists("dok_PromocjaTowar"))
            {
                db.createTable("dok_PromocjaTowar",
                    "pct_Id int",
                    "pct_IdPromocja int",
                    "pct_IdTowaru int");
            }
        }
    }
}
