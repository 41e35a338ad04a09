/*
 * Maps a model number to X and Y sizes by threshold; both methods share the cut-offs at 100 and
 * 200, and only numbers above 200 give a different size.
 */
using Omron.Evtarel.Modules.SmartMotion.Communicate;

namespace Omron.FQDotNet
{
   public class SensorInfoModel
    {
       public int GetSizeX(int ModelNo)
       {
           if (ModelNo <= 100)
           {
               return 1280;
           }
           else if (ModelNo <= 200)
           {
               return 1280;
           }
           // Any model number above 200 reaches here, so 250 gives 752 by 480.
           return 752;
       }

       public int GetSizeY(int ModelNo)
       {
           if (ModelNo <= 100)
           {
               return 1024;
           }
           else if (ModelNo <= 200)
           {
               return 1024;
           }
           return 480;
       }
    }

}
