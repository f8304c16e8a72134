// Stand-in for SQLite4Unity3d: hands on to sqlite-net (NuGet sqlite-net-pcl), whose types the
// plug-in's names stand for here.
global using SQLiteConnection = SQLite.SQLiteConnection;
global using SQLiteOpenFlags = SQLite.SQLiteOpenFlags;
global using PrimaryKey = SQLite.PrimaryKeyAttribute;

namespace SQLite4Unity3d
{
}
