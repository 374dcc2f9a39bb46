/*
 * Designer-editable asset holding one level's settings, created from the editor menu. GameConfig
 * reads arrowNum as the run's starting arrows, levelId for saving and unlocking the next level,
 * and the three task scores as medal thresholds.
 */
using UnityEngine;
 
[CreateAssetMenu(menuName = "LevelEditor/Create Level Info")]
public class LevelInfo : ScriptableObject{
 
    [SerializeField]
    public float HitableHeight;
    [SerializeField]
    public int levelId = 1;
    [SerializeField]
    public int sceneId = 1;
    [SerializeField]
    public int arrowNum = 5;
    [SerializeField]
    public string TargetType = "Table";
    [SerializeField]
    public string HitableType = "Fruite";
    [SerializeField]
    public float TargetDistance = 10;
    [SerializeField]
    public float HitableDistance = 10;

    [SerializeField]
    public int taskOneScore = 10;
    [SerializeField]
    public int taskTwoScore = 10;
    [SerializeField]
    public int taskThreeScore = 10;

}
