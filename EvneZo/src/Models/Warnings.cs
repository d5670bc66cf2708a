/*
 * Carries an integer code and description, set at construction and settable later.
 */
namespace EvneZo.Models;

public sealed class Warnings(int code, string description)
{
    public int Code { get; set; } = code;
    public string Description { get; set; } = description;
}
