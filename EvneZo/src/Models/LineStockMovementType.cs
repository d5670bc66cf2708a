/*
 * Stock movement options for document lines, as id and name pairs taken from a fixed list.
 */
namespace EvneZo.Models;

public sealed class LineStockMovementType
{
    /// <summary>Id of "Gestão Completa", the type whose lines move stock.</summary>
    public const int EntradaDeStock = 3;
    public int Id { get; set; }

    public string Name { get; set; }

    /// <summary>
    /// Builds a new three-item array on each call, so a caller may change it without affecting
    /// others. The ids are 0, 1 and 3 with no entry for 2, so items must be found by Id, not by
    /// using the id as an array index.
    /// </summary>
    public static LineStockMovementType[] GetMovementTypes()
    {
        return new LineStockMovementType[]{new ()
                                         {
                                           Id = 0,
                                           Name = "Def. categoria"
                                         },
                                         new ()
                                         {
                                            Id = 1,
                                            Name = "Sem movimentos"
                                         },
                                         new ()
                                         {
                                            Id = 3,
                                            Name = "Gestão Completa"
                                         }};
    }
}
