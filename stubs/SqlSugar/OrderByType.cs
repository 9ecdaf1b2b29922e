// Stand-in for the SqlSugar ORM (not served here): its sort direction alone.
namespace SqlSugar;

public enum OrderByType { Asc, Desc }
