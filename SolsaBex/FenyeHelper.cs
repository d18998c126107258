/*
 * Builds and runs paged queries through DBHelper. The count methods return a row total,
 * GetPageCount turns it into a page count, and each PageView_ method passes both values, with the
 * 1-based page converted to 0-based, to PageView_Com, which returns SQL text. PageView_Com chooses
 * one of four query shapes by page position. Early pages are reached by skipping from the front;
 * later pages are found by counting back from the end, which is why the total and page count must
 * match the same condition. Table, field, condition and order text are inserted into the SQL as
 * given.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SolsaBex
{
    /// <summary>
    /// 分页查询帮助类。
    /// </summary>
    public static class FenyeHelper 
    {
        /// <summary>
        /// Reused by both count methods to hold their query text; PageView_Com uses its own local
        /// variable instead.
        /// </summary>
        private static string sql = string.Empty;
        
    /// <summary>
    /// 获取总记录数
    /// </summary>
    /// <param name="tableName">表名</param>
    /// <param name="ZhiduanName">分页字段名（不能是带表别名的，比如Users.Id, 不能是NEWID())（要么是主键，要么是有索引的字段）</param>
    /// <param name="Where">条件语句</param>
    /// <returns></returns>
        public static int GetXxTotalCount(string tableName, string ZhiduanName, string Where)
        {
            // A null or empty condition becomes 1=1 so the WHERE clause stays valid, e.g. "select
            // count( Id ) from Users where 1=1".
            if (string.IsNullOrEmpty ( Where ) )
                Where = "1=1";

            try
            { 
                sql = "select count( {0} ) from {1} where {2}";
                sql = string.Format(sql, ZhiduanName, tableName, Where);
                return DBHelper.ExecuteScalar(sql, CommandType.Text);
            }
            catch (OleDbException ex)
            {  
                throw ex;
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="FieldList">要返回的字段，多个用逗号隔开</param>
        /// <param name="PrimaryKey">分页字段名</param>
        /// <param name="Where">条件语句(不用带Where)</param>
        /// <param name="Order">排序条件(不用带Order By)</param>
        /// <param name="isAscOrder">排序方式：true为升序，false为降序</param>
        /// <param name="PageSize">每页多少条数据</param>
        /// <param name="CurrentPage">当前第几页, 从1开始</param>
        /// <param name="PageCount">总共多少页</param>
        /// <param name="xxCount">总共多少条数据</param>
        /// <returns></returns>

        public static DataTable PageView_Table(string tableName, string FieldList, string PrimaryKey,
     string Where, string Order, bool isAscOrder, int PageSize, int CurrentPage, int PageCount, int xxCount)
        {
              
                try
                {
                // The 1-based CurrentPage is turned into the 0-based index PageView_Com expects.
                // PageCount and xxCount must come from the same table and condition, or the
                // later-page row arithmetic picks the wrong rows.
                return DBHelper.GetTable(PageView_Com( PageSize, PageCount, CurrentPage - 1, xxCount,
                    tableName, FieldList, PrimaryKey, isAscOrder, Where, Order), CommandType.Text);
            }
                catch (OleDbException ex)
                {
                    throw ex;
                }
        }




        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="FieldList">要返回的字段，多个用逗号隔开</param>
        /// <param name="PrimaryKey">分页字段名</param>
        /// <param name="Where">条件语句(不用带Where)</param>
        /// <param name="Order">排序条件(不用带Order By)</param>
        /// <param name="isAscOrder">排序方式：true为升序，false为降序</param>
        /// <param name="PageSize">每页多少条数据</param>
        /// <param name="CurrentPage">当前第几页, 从1开始</param>
        /// <param name="PageCount">总共多少页</param>
        /// <param name="xxCount">总共多少条数据</param>
        /// <returns></returns>

        public static OleDbDataReader PageView_Reader(string tableName, string FieldList, string PrimaryKey,
     string Where, string Order, bool isAscOrder, int PageSize, int CurrentPage, int PageCount, int xxCount)
        {
            try
            {
                // Runs the same generated SQL as PageView_Table, but returns it as a reader from
                // DBHelper.GetReader instead of a filled table.
                return DBHelper.GetReader(PageView_Com( PageSize, PageCount, CurrentPage - 1, xxCount,
                    tableName, FieldList, PrimaryKey, isAscOrder, Where, Order), CommandType.Text);
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 根据记录总数计算页数
        /// </summary>
        /// <param name="xxCount"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static int GetPageCount(int xxCount, int pageSize)
        {
            // Starts at 1, so a count of zero or anything up to one full page gives one page.
            // Otherwise it rounds up: 25 records at 10 per page gives 2 + 1 = 3, while 30 gives
            // exactly 3. A pageSize of 0 with a larger count throws DivideByZeroException at the
            // modulo.
            int pageCount = 1;

            if (xxCount > pageSize)
            {
                if (xxCount % pageSize == 0)
                {
                    pageCount = xxCount / pageSize;
                }
                else
                {
                    pageCount = (xxCount / pageSize) + 1;
                }

            }

            return pageCount;

        }










         /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="ZhiduanName">分页字段名（不能是带表别名的，比如Users.Id, 不能是NEWID())（要么是主键，要么是有索引的字段）</param>
        /// <param name="Where">条件语句</param>
        /// <returns></returns>
        public static int GetXxTotalCount_Other(string tableName, string ZhiduanName, string Where)
        {
            if (string.IsNullOrEmpty(Where))
                Where = "1=1";

            try
            {
                // This is the same count query as GetXxTotalCount, executed through
                // DBHelper.ExecuteScalar_Int_Other instead.
                sql = @"SELECT COUNT({0})
                            FROM  {1} WHERE {2} ";
                sql = string.Format(sql, ZhiduanName, tableName, Where);

                return DBHelper.ExecuteScalar_Int_Other(sql, CommandType.Text); 
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }


















        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="FieldList">要返回的字段，多个用逗号隔开</param>
        /// <param name="PrimaryKey">分页字段名</param>
        /// <param name="Where">条件语句(不用带Where)</param>
        /// <param name="Order">排序条件(不用带Order By)</param>
        /// <param name="isAscOrder">排序方式：true为升序，false为降序</param>
        /// <param name="PageSize">每页多少条数据</param>
        /// <param name="CurrentPage">当前第几页, 从1开始</param>
        /// <param name="PageCount">总共多少页</param>
        /// <param name="xxCount">总共多少条数据</param>
        /// <returns></returns>

        public static OleDbDataReader PageView_Reader_Other(string tableName, string FieldList, string PrimaryKey,
     string Where, string Order, bool isAscOrder, int PageSize, int CurrentPage, int PageCount, int xxCount)
        {
            try
            {
                // Runs the same generated SQL as PageView_Reader, executed through
                // DBHelper.GetReader_Other.
                return DBHelper.GetReader_Other(PageView_Com( PageSize, PageCount, CurrentPage - 1, xxCount,
                    tableName, FieldList, PrimaryKey, isAscOrder, Where, Order), CommandType.Text);
            }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="FieldList">要返回的字段，多个用逗号隔开</param>
        /// <param name="PrimaryKey">分页字段名</param>
        /// <param name="Where">条件语句(不用带Where)</param>
        /// <param name="Order">排序条件(不用带Order By)</param>
        /// <param name="isAscOrder">排序方式：true为升序，false为降序</param>
        /// <param name="PageSize">每页多少条数据</param>
        /// <param name="CurrentPage">当前第几页, 从1开始</param>
        /// <param name="PageCount">总共多少页</param>
        /// <param name="xxCount">总共多少条数据</param>
        /// <returns></returns>

        public static OleDbDataReader PageView_Reader_Other2(string tableName, string FieldList, string PrimaryKey,
     string Where, string Order, bool isAscOrder, int PageSize, int CurrentPage, int PageCount, int xxCount)
        {
            try
            {
                   // Runs the same generated SQL again, executed through
                   // DBHelper.GetReader_Other2.
                   return DBHelper.GetReader_Other2( PageView_Com(PageSize, PageCount, CurrentPage - 1, xxCount,
                           tableName, FieldList, PrimaryKey, isAscOrder, Where, Order), CommandType.Text);
             }
            catch (OleDbException ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 生成分页查询语句
        /// </summary>
        /// <param name="pageSize">每页多少行</param>
        /// <param name="pageCount">一共多少页</param>
        /// <param name="pageIndex">当前页码，从0开始</param>
        /// <param name="recordCount">一共有多少记录 </param>
        /// <param name="tableName">表名  </param>
        /// <param name="queryFields">要返回的列，为 ''或列表或*</param>
        /// <param name="primaryKey">主键字段</param>
        /// <param name="ascending">升降序</param>
        /// <param name="condition">查询条件</param>
        /// <param name="order">排序方式</param>
        /// <returns></returns>
        public static string PageView_Com(int pageSize, int pageCount, int pageIndex, int recordCount,
            string tableName, string queryFields, string primaryKey, bool ascending, string condition, string order)
        {

            // Because an empty condition is replaced here, the later checks against string.Empty
            // always pass and the WHERE and AND clauses are always appended.
            if (string.IsNullOrEmpty(condition))
                condition = "1=1";

              int firstPageIndex = 0;
              // Any index of 0 or below, including a CurrentPage of 0 or less, returns the first
              // pageSize rows. The NOT IN subquery takes top 0 keys, so it excludes nothing.
              if (pageIndex <= firstPageIndex)
              {
                  string sql = @"Select top {0} {1} from {2} where {3} and {4} not in (Select top 0 {4} from {2} where {3} order by {4} {5}) order by {4} {5}";
                  return string.Format(sql, pageSize, queryFields, tableName, condition, primaryKey, Order(ascending));
              }

              StringBuilder sqlBuilder = new StringBuilder();
              // Pages up to halfCount are reached from the front, and later ones from the back.
              // With pageCount 5, halfCount is 2 and lastPageIndex is 4, so indexes 1–2 use the
              // forward query, 3 the backward one, and 4 the last-page one.
              int halfCount = HalfCount(pageCount);
              int lastPageIndex = pageCount - 1;
              // Skips the first pageSize*pageIndex rows by taking their max key (ascending) or min
              // key (descending), then selects the next pageSize rows beyond it. With size 10 and
              // index 2, that is rows with keys above the max of the top 20 keys. This relies on
              // primaryKey being unique and sortable.
              if (pageIndex > firstPageIndex && pageIndex <= halfCount)
              {
                  sqlBuilder.Append("select top ").Append(pageSize).Append(" ").Append(queryFields).Append(" from ").Append(tableName).Append(" where ").Append(primaryKey);
                  if (ascending)
                      sqlBuilder.Append(" > ").Append("(select max(");
                  else
                      sqlBuilder.Append(" < ").Append("(select min(");

                  sqlBuilder.Append(primaryKey).Append(") from (select top ").Append(pageSize * pageIndex).Append(" ").Append(primaryKey).Append(" from ").Append(tableName);
                  if (condition != string.Empty)
                      sqlBuilder.Append(" where ").Append(condition);

                  sqlBuilder.Append(" order by ").Append(primaryKey).Append(" ").Append(Order(ascending)).Append(") as T)");
                  if (condition != string.Empty)
                      sqlBuilder.Append(" and (").Append(condition).Append(")");

                  sqlBuilder.Append(" order by ").Append(primaryKey).Append(" ").Append(Order(ascending));
              }
              else if (pageIndex > halfCount && pageIndex < lastPageIndex)//首尾区间不同的处理
              {
                  // Counts from the end. The rows after this page number recordCount -
                  // pageSize*(pageIndex+1); their boundary key is found in reverse order, the
                  // pageSize rows just before it are taken in reverse, and the outer select
                  // restores the requested order. Example: 45 rows, size 10, index 3, ascending
                  // gives 5 trailing rows (41–45); keys below row 41, top 10 descending, are rows
                  // 40–31, returned as 31–40.
                  sqlBuilder.Append("select * from (").Append("select top ").Append(pageSize).Append(" ").Append(queryFields).Append(" from ").Append(tableName).Append(" where ").Append(primaryKey);
                  if (ascending)
                      sqlBuilder.Append(" < ").Append("(select min(");
                  else
                      sqlBuilder.Append(" > ").Append("(select max(");

                  sqlBuilder.Append(primaryKey).Append(") from (select top ").Append(recordCount - pageSize * (pageIndex + 1)).Append(" ").Append(primaryKey).Append(" from ").Append(tableName);
                  if (condition != string.Empty)
                      sqlBuilder.Append(" where ").Append(condition);

                  sqlBuilder.Append(" order by ").Append(primaryKey).Append(" ").Append(Order(!ascending)).Append(") as T)");
                  if (condition != string.Empty)
                      sqlBuilder.Append(" and (").Append(condition).Append(")");

                  sqlBuilder.Append(" order by ").Append(primaryKey).Append(" ").Append(Order(!ascending));
                  sqlBuilder.Append(") as TT order by ").Append(primaryKey).Append(" ").Append(Order(ascending));
              }
              else if (pageIndex >= lastPageIndex)
              {
                  // Any index at or past the last page takes the final recordCount -
                  // pageSize*lastPageIndex rows in reverse order and then re-sorts them. With 45
                  // rows, 10 per page and 5 pages, that is 45 - 40 = 5 rows.
                  sqlBuilder.Append("select * from (select top ").Append(recordCount - pageSize * lastPageIndex).Append(" ").Append(queryFields).Append(" from ").Append(tableName);
                  if (condition != string.Empty)
                      sqlBuilder.Append(" where ").Append(condition);

                  sqlBuilder.Append(" order by ").Append(primaryKey).Append(" ").Append(Order(!ascending));
                  sqlBuilder.Append(") as T order by ").Append(primaryKey).Append(" ").Append(Order(ascending));
              }



              return sqlBuilder.ToString();


        }



        private static int HalfCount(int count)
        {
            // Rounds half the count up and subtracts one: 5 gives 2, 4 gives 1, and 1 gives 0, so
            // a single page goes straight to the last-page branch.
            return (int)(Math.Ceiling((double)count / 2) - 1);
        }
        private static string Order(bool ascending)
        {
            // The reverse-scan branches call this with !ascending to read from the other end.
            if (ascending == false)
                return "desc";
            else
                return "asc";
        }
    }
}
