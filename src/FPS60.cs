using UnityEngine;

public class FPS60 : MonoBehaviour {

    public int FrameRate; // 타겟프레임 설정
    void Start()
    {
        // Applies once per scene load; the inspector value decides the cap.
        Application.targetFrameRate = FrameRate; // 타겟프레임 설정

    }

}
