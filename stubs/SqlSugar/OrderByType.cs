// Stand-in for the SqlSugar ORM, which no registry here serves: only the sort direction is used.
namespace SqlSugar
{
    public enum OrderByType { Asc, Desc }
}
