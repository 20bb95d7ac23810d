/*
 * SQL Server condition builder that takes all its behaviour from the base unchanged.
 */
namespace MitaBex.Data
{
    public class SqlExpressConditionBuilder : ConditionBuilderBase
    {
    }
}
