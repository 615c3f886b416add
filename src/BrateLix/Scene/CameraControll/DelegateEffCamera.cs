namespace BrateLix.Scene.CameraControll
{
    // 摇摄效果委托
    public delegate void DelegateEffCamera();
}
