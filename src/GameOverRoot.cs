using UnityEngine;

/// <summary>
/// The game-over screen of challenges and of version A; its buttons go to UIManager.
/// </summary>
public class GameOverRoot : BaseRoot {
}
