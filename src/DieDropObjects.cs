using UnityEngine;

public class DieDropObjects : MonoBehaviour
{

    private TacticalAI.HealthScript health;

    public GameObject HPPrefabs;
    [Range(0, 1)]
    public float RandomDrop = 0.3f;//ドロップする確率

    // Use this for initialization
    void Start()
    {
        health = GetComponent<TacticalAI.HealthScript>();
        health.OnDieEvent = OnDieFlag;//Dieイベント登録
    }

    // Update is called once per frame
    void Update()
    {


    }
    //HPドロップオブジェクトClone
    public void OnDieFlag()
    {
        // With RandomDrop at 0 nothing ever drops; Random.value can equal 1, so even 1 is not
        // certain.
        if (Random.value < RandomDrop)//ドロップする確率
        {
            // Each axis offset falls within ±5, so the diagonal distance can reach about 7.07
            // units.
            Instantiate(HPPrefabs, transform.position + new Vector3(Random.Range(5.0f, -5.0f), 0f, Random.Range(5.0f, -5.0f)), transform.rotation);
        }
    }
}
