/*
 * Plays a sprite-sheet animation on the renderer's shared material. Each frame it sets the texture
 * scale and offset to one cell of a ColumnSize by RowSize grid, moving at framesPerSecond and
 * wrapping after totalFrames. A totalTime other than 0 or -1 interrupts playback for one frame
 * each time that much time passes.
 */
using UnityEngine;

public class AniSprite : MonoBehaviour {
public int ColumnSize;//列数
    public int RowSize;//行数

    public int colFrameStart;//开始列
    public int rowFrameStart;//开始行

    public int totalFrames = 0;//总多少祯
    public int framesPerSecond;//每秒多少曾
    public float totalTime;
    float myTime = 0;
    private bool isPlay = true;
    Renderer render;
    // Use this for initialization
    void Awake () {
        render = GetComponent<Renderer>();
    }
    // Update is called once per frame
    void Update () {
        Sprite();
    }
    public bool Sprite()
    {
        myTime += Time.deltaTime;
        // A totalTime of 0 or -1 means play forever; otherwise, once myTime passes it, the frame
        // is skipped, false is returned and the count restarts, so updates resume on the next
        // frame.
        if(totalTime!=0 && myTime > totalTime && totalTime != -1)
        {
            isPlay = false;
            myTime = 0;
            return isPlay;
        }
        // The index comes from the global Time.time, not myTime, so instances with the same
        // settings stay in step; totalFrames must be positive because it is the modulus.
        var index = (int)(Time.time * framesPerSecond)% totalFrames;//当前多少祯
        // Size of every tile
        Vector2 size = new Vector2(1.0f /ColumnSize, 1.0f / RowSize);

        // split into horizontal and vertical index
        var uIndex = index % ColumnSize;
        var vIndex = index / ColumnSize;

        // build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        Vector2 offset = new Vector2((uIndex+ colFrameStart)*size.x , 1.0f-size.y- (vIndex + rowFrameStart) * size.y);
        // The material is shared, so every renderer using it shows the same frame.
        render.sharedMaterial.mainTextureScale = size;
        render.sharedMaterial.mainTextureOffset = offset;
        return true;
    }
}
