/*
 * Numbers the sensor models in four blocks, where each explicit value starts a block and every
 * later member adds one to the value before it.
 */
namespace Omron.FQDotNet
{
    public enum Model
    {
        /// <summary>
        /// The FQ2_S*_13 block runs from 1 to 8, so FQ2_S45_13M equals 8.
        /// </summary>
        FQ2_S30_13 = 1,
        FQ2_S30_13M,
        FQ2_S35_13,
        FQ2_S35_13M,
        FQ2_S40_13,
        FQ2_S40_13M,
        FQ2_S45_13,
        FQ2_S45_13M,

        /// <summary>
        /// The 32 members here run from 101 to 132, so FQ2_S45100N_08M equals 132.
        /// </summary>
        FQ2_S30010F_08 = 101,
        FQ2_S30010F_08M,
        FQ2_S30050F_08,
        FQ2_S30050F_08M,
        FQ2_S30100F_08,
        FQ2_S30100F_08M,
        FQ2_S30100N_08,
        FQ2_S30100N_08M,
        FQ2_S35010F_08,
        FQ2_S35010F_08M,
        FQ2_S35050F_08,
        FQ2_S35050F_08M,
        FQ2_S35100F_08,
        FQ2_S35100F_08M,
        FQ2_S35100N_08,
        FQ2_S35100N_08M,
        FQ2_S40010F_08,
        FQ2_S40010F_08M,
        FQ2_S40050F_08,
        FQ2_S40050F_08M,
        FQ2_S40100F_08,
        FQ2_S40100F_08M,
        FQ2_S40100N_08,
        FQ2_S40100N_08M,
        FQ2_S45010F_08,
        FQ2_S45010F_08M,
        FQ2_S45050F_08,
        FQ2_S45050F_08M,
        FQ2_S45100F_08,
        FQ2_S45100F_08M,
        FQ2_S45100N_08,
        FQ2_S45100N_08M,

        /// <summary>
        /// The 40 members here run from 201 to 240, so FQ2_S45100N_M equals 240.
        /// </summary>
        FQ2_CH10010F_M = 201,
        FQ2_CH10050F_M,
        FQ2_CH10100F_M,
        FQ2_CH10100N_M,
        FQ2_CH15010F_M,
        FQ2_CH15050F_M,
        FQ2_CH15100F_M,
        FQ2_CH15100N_M,
        FQ2_S10010F,
        FQ2_S10050F,
        FQ2_S10100F,
        FQ2_S10100N,
        FQ2_S15010F,
        FQ2_S15050F,
        FQ2_S15100F,
        FQ2_S15100N,
        FQ2_S20010F,
        FQ2_S20050F,
        FQ2_S20100F,
        FQ2_S20100N,
        FQ2_S25010F,
        FQ2_S25050F,
        FQ2_S25100F,
        FQ2_S25100N,
        FQ2_S40010F,
        FQ2_S40010F_M,
        FQ2_S40050F,
        FQ2_S40050F_M,
        FQ2_S40100F,
        FQ2_S40100F_M,
        FQ2_S40100N,
        FQ2_S40100N_M,
        FQ2_S45010F,
        FQ2_S45010F_M,
        FQ2_S45050F,
        FQ2_S45050F_M,
        FQ2_S45100F,
        FQ2_S45100F_M,
        FQ2_S45100N,
        FQ2_S45100N_M,


        /// <summary>
        /// Continues straight after 240 and runs to 244, so inserting a member above shifts no
        /// value here but can collide with 241.
        /// </summary>
        TU_FQ2_S40010F = 241,
        TU_FQ2_S40050F,
        TU_FQ2_S40100F,
        TU_FQ2_S40100N,
    }
}
