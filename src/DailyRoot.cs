using UnityEngine;

/// <summary>
/// The daily bonus pop-up; its buttons go to UIManager.
/// </summary>
public class DailyRoot : BasePopRoot {
}
