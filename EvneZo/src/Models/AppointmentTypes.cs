/*
 * Appointment categories with implicit values 0, 1 and 2 in declaration order.
 */
namespace EvneZo.Models
{
    public enum AppointmentTypes
    {
        Office,
        Health,
        Family
    }
}
