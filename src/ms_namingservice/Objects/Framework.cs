/*
 * Describes one framework entry in the naming service reply, including its generated name.
 */
namespace ms_namingservice.Objects;

public class Framework
{
    public string? Name { get; set; }
    public string? GeneratedName { get; set; }
    public string? Category { get; set; }
    public string? Subcategory { get; set; }
    public string? Reference { get; set; }
}
