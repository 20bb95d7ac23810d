/*
 * SQLite condition builder that takes all its behaviour from the base unchanged.
 */
namespace MitaBex.Data
{
    public class SqliteConditionBuilder : ConditionBuilderBase
    {

    }
}
