using System;
using System.ComponentModel.DataAnnotations;

namespace EvneZo.Models;

/// <summary>
/// Customer vehicle, linked to its owner by the CustomerId and CustomerDeviceId pair.
/// </summary>
public sealed class Vehicle : MVVM.NotifyPropertyChanged
{
    /// <summary>
    /// The plate registry/vehicle identifier
    /// </summary>
    public string Registration { get; set; }

    /// <summary>
    /// The identifier of the owner
    /// </summary>
    public int CustomerId { get; set; }

    /// <summary>
    /// Paired with CustomerId to identify the owner. An Id on its own is not enough.
    /// </summary>
    public int CustomerDeviceId { get; set; }

    /// <summary>
    /// The motor code
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// Vehicle identification number. This is not the same as vehicle registration!
    /// </summary>
    public string VIN { get; set; }

    /// <summary>
    /// The brand of the vehicle
    /// </summary>
    public string Brand { get; set; }

    public string Model { get; set; }

    public string Fuel { get; set; }

    public string Color { get; set; }

    public string Description { get; set; }

    public DateTime? Date { get; set; }

    /// <summary>
    /// Flag read elsewhere. Setting it does nothing within this class.
    /// </summary>
    public bool MarkToUpdate { get; set; }

    public bool IsActive { get; set; }
}

/// <summary>
/// Single-value lookup rows used for vehicle pick lists.
/// </summary>
public sealed class VehicleBrand
{
    public string Code { get; set; }
}

public sealed class VehicleModel
{
    public string Code { get; set; }
}

public sealed class VehicleFuel
{
    public string Code { get; set; }
}

public sealed class VehicleColor
{
    public string Code { get; set; }
}
