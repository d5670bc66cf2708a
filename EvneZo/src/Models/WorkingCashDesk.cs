/*
 * Models a cash desk session for one user, from StartDate to an optional EndDate, with an opening
 * balance, proposed and closing balances, and its movements. Each movement links back to its
 * session by WorkingCashDeskId and WorkingCashDeskDeviceId and records an amount with an in or out
 * type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace EvneZo.Models;

public sealed class WorkingCashDesk : MVVM.NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public string UserId { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public decimal OpeningBalance { get; set; }

    private decimal closingBalance;
    public decimal ClosingBalance
    {
        get => closingBalance;
        set => SetProperty(ref closingBalance, value);
    }

    /// <summary>
    /// ProposedClosedBalance and ClosingBalance both notify through SetProperty, so a view can show
    /// the two side by side as they change.
    /// </summary>
    private decimal proposedClosedBalance; 
    public decimal ProposedClosedBalance
    {
        get => proposedClosedBalance;
        set => SetProperty(ref proposedClosedBalance, value);
    }

    public string Description { get; set; }

    public string CountingInfo { get; set; }

    public int Number { get; set; }

    public IEnumerable<WorkingCashDeskMovements> Movements { get; set; }
}

public sealed class WorkingCashDeskMovements : MVVM.NotifyPropertyChanged
{
    public int Id { get; set; }

    public int DeviceId { get; set; }

    public int WorkingCashDeskId { get; set; }

    public int WorkingCashDeskDeviceId { get; set; }

    public DateTime SystemEntryDate { get; set; }

    private decimal quantity;
    public decimal Quantity
    {
        get => quantity;
        set => SetProperty(ref quantity, value);
    }

    private WorkingCashDeskMovenentType movementType;
    public WorkingCashDeskMovenentType MovementType
    {
        get => movementType;
        set => SetProperty(ref movementType, value);
    }

    private string description;
    public string Description
    {
        get => description;
        set => SetProperty(ref description, value);
    }

    /// <summary>
    /// Computed on each read: In gives the Incoming label, and every other MovementType value gives
    /// Output.
    /// </summary>
    public string MovementDescription
    {
        get => MovementType == WorkingCashDeskMovenentType.In ? Resources.Strings.AppResources.Incoming : Resources.Strings.AppResources.Output;
    }
}
