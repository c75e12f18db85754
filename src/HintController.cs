/*
 * On Start, spawns the hint prefab as a child of this object at its position and rotation, and
 * keeps the new instance.
 */
using UnityEngine;

[RequireComponent(typeof(WinCondition))]
public class HintController : MonoBehaviour  {

  [SerializeField]
  private GameObject hintPrefab;

  private WinCondition winCondition;

  private GameObject hintObject;

  private void Awake()
  {
    winCondition = GetComponent<WinCondition>();
  }

  private void Start()
  {
    hintObject = Instantiate(hintPrefab , transform.position , transform.rotation , transform);
  }

}
