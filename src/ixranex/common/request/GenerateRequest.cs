/*
 * Describes one pending unit deploy: which card, at which block, where on the field, and whether
 * it is waiting or already deploying. TeamBattle.requestGenUnit creates it in WAIT_DEPLOY, and
 * checkGenerateReq switches it to DEPLOY with a later GenerateBlock before spawning the unit.
 */
using ixranex.common.objects;

namespace ixranex.common.request
{
    public class GenerateRequest
    {
        /// <summary>
        /// Status codes; they are plain static fields, not constants, so they can be reassigned at
        /// run time.
        /// </summary>
        public static int WAIT_DEPLOY = 0;
        public static int DEPLOY = 1;

        private int unitId;
        /// <summary>
        /// The block at which the request is next handled; it is rewritten when the deploy starts.
        /// </summary>
        private long generateBlock;
        private float posX;
        private float posY;
        private int position;
        private int status = WAIT_DEPLOY;

        public GenerateRequest()
        {

        }

        /// <summary>
        /// level is not stored, and Position stays 0 until its property is set.
        /// </summary>
        public GenerateRequest(int generateBlock, int unitId, int level, float posX, float posY)
        {
            this.unitId = unitId;
            this.generateBlock = generateBlock;
            this.posX = posX;
            this.posY = posY;
        }

        public virtual int UnitId
        {
            get
            {
                return unitId;
            }
            set
            {
                this.unitId = value;
            }
        }
        public virtual long GenerateBlock
        {
            get
            {
                return generateBlock;
            }
            set
            {
                this.generateBlock = value;
            }
        }
        public virtual float PosX
        {
            get
            {
                return posX;
            }
            set
            {
                this.posX = value;
            }
        }
        public virtual float PosY
        {
            get
            {
                return posY;
            }
            set
            {
                this.posY = value;
            }
        }
        public virtual int Position
        {
            get
            {
                return position;
            }
            set
            {
                this.position = value;
            }
        }
        public virtual int Status
        {
            get
            {
                return status;
            }
            set
            {
                this.status = value;
            }
        }
    }
}
