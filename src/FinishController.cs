/*
 * Finish-line trigger: a Player-tagged object completes the level, and an Enemy-tagged one is
 * reported to the game.
 */
using UnityEngine;

/// <summary>
/// Класс, реализующий логику достижения финишной прямой
/// </summary>
public class FinishController : MonoBehaviour {

    public LevelController level;
    public Game game;
	void OnTriggerEnter(Collider other)
    {
        if ("Player".Equals(other.gameObject.tag))
        {

            level.Finishiate();
        } else if ("Enemy".Equals(other.gameObject.tag))
        {
            game.enemyFinishiated(other.gameObject); 
        }
    }
}
