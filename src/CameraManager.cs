/*
 * Decides whether a camera model is supported. A single shared CameraManager asks EOSCore for the
 * connected camera, reads its model ID and checks that ID against a fixed list of accepted IDs.
 */
using com.canon.eos;

namespace CalsaRia
{
    /// <summary>
    /// カメラの制御を行う
    /// </summary>
    class CameraManager
    {
        /// <summary>
        /// インスタンスを生成する。
        /// </summary>
        private CameraManager() { }

        // Singletonオブジェクトを取得
        public static CameraManager Instance
        {
            // The instance is created eagerly by the static initializer below, and the public
            // setter lets callers replace the shared object.
            get { return instance; }
            set { instance = value; }
        }
        private static CameraManager instance = new CameraManager();
        
        /// <summary>
        /// 接続中のカメラがサポートしているかチェックを行う。
        /// </summary>
        /// <returns></returns>
        public bool isSupportConnectedCamera()
        {
            bool bSupported = false;

            EOSCamera camera = EOSCore.getInstance().getConnectedCamera();

            // With no connected camera the method returns false without checking any ID.
            if ((null != camera))
            {
                uint modelId = (uint)camera.getModelId();
                bSupported = isSupportCamera(modelId);
            }

            return bSupported;

        }

        /// <summary>
        /// 指定したカメラがサポートしているかチェックを行う
        /// </summary>
        /// <param name="inModelID">カメラID</param>
        /// <returns></returns>
        public bool isSupportCamera(uint inModelID)
        {
            bool bSupported = false;

            // Only the two IDs listed below return true; any other value, 0 included, falls to
            // default and returns false.
            switch (inModelID)
            {
                case 0x80000421:
                case 0x80000428:
                    bSupported = true;
                    break;
                default:
                    break;
            }

            return bSupported;
        }
    }
}
