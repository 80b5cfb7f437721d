/*
 * Wraps an integer compression code whose ToString returns a label translated by
 * CQConfig.FW.Translate.
 */
using de.cyteza.config_framework;

namespace diagramm_config {

   internal class CCompresion {

        public static CCompresion compression_min;
        public static CCompresion compression_max;
        public static CCompresion compression_avg;

        public int type;

        public CCompresion(int _type) {
            type = _type;
        }

        public override string ToString() {

            // Codes map 1 to min, 2 to avg and 3 to max, so type 3 yields the max label, while 0
            // or 4 reach the final else.
            if (type == 1) {
                return CQConfig.FW.Translate("#0-3_compression_min");
            }
            else if (type == 3) {
                return CQConfig.FW.Translate("#0-3_compression_max");
            }
            else if (type == 2) {
                return CQConfig.FW.Translate("#0-3_compression_avg");
            }
            else {
                return CQConfig.FW.Translate("#0-3_compression_min");
            }
        }
    }
}
