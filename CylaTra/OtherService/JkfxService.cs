/*
 * Fills nutrition-analysis entries for a report and supplies fixed lists of food category names.
 * The main method writes into a Jkfx_model1 that the caller passes in: it sets the name, the two
 * values as text, and a remark chosen by the nutrient label and by whether srl is above or below
 * tjl. The other static methods return constant arrays or a constant string. No state is kept
 * between calls.
 */
using MelmeliaModel.JustNeed;

namespace CylaTra.OtherService
{
    public class JkfxService
    {
        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order, so reordering them changes any
        /// stored or compared numeric value.
        /// </summary>
        public enum PrintItem
        {
            报告封面,
            食谱单,
            原料清单
        }
        public enum PrintItem_Jkfx
        {
            报告封面,
            每日分析,
            一周数据分析,
            与膳食宝塔对比,
            蛋白质来源分布,
            不足或过量的评价
        }
        /// <summary>
        /// Mutates the passed-in jkfx_model1 rather than returning a result, so the caller must
        /// supply a non-null instance.
        /// </summary>
        public static void GetJkfx_model1_typeName(string typeName, double tjl, double srl, Jkfx_model1 jkfx_model1)
        {
            jkfx_model1.Name = typeName;
            // When the two values are equal, this returns early with the "高于" suffix, and Mark is
            // left unchanged.
            if (tjl == srl)
            {
                jkfx_model1.NowValue = srl + "（高于";
                jkfx_model1.NuliValue = tjl.ToString();
                return;
            }
            string Mark = string.Empty;
            // For example, tjl 2000 and srl 1800 give cyr -200, so NowValue is "1800（低于" and the
            // lower-intake remark is chosen.
            double cyr = srl - tjl;
            jkfx_model1.NuliValue = tjl.ToString();
            jkfx_model1.NowValue = cyr > 0 ? (srl + "（高于") : (srl + "（低于");
            // A typeName that matches no case leaves Mark as the empty string, so the label text
            // must match exactly, including units and brackets.
            switch (typeName)
            {
                case "能量(kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计较合理，简单调节主食类食物即可。" : "周菜单设计合理，可以通过加餐或简单调节主食类食物的摄入量即可提高一些摄入不足的营养素，达到改善的目的。";
                        break;
                    }
                case "蛋白质(g)":
                    {
                        Mark = cyr > 0 ? "周菜单设计较合理，简单调节食物摄入量即可。" : "周菜单设计合理，可以通过调节食物摄入量或相互替换，也可选用一些富含蛋白质的膳食补充剂以提高蛋白质摄入量，达到改善的目的。";
                        break;
                    }
                case "脂肪(g)":
                    {
                        Mark = cyr > 0 ? "周菜单设计较合理，可以适当进行简单调节。" : "周菜单设计合理，但是可以通过适当调节食物摄入量，也可选用一些富含脂肪的膳食补充剂以提高脂肪摄入量，达到改善的目的。";
                        break;
                    }
                case "维生素A/能量(μgRAE/kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计合理，无需进行调节。" : "周菜单设计较合理，维生素A含量稍微不足，建议多选择富含维生素A的食物，经过膳食调节或者选择膳食补充剂，以改善营养的目的。";
                        break;
                    }
                case "胡萝卜素_RAE/能量(μgRAE/kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计合理，无需进行调节。" : "周菜单设计较合理，胡萝卜素含量稍微不足，建议多选择富含维生素A和胡萝卜素的食物，经过膳食调节或者选择膳食补充剂，以改善营养的目的。";
                        break;
                    }
                case "维生素C/能量(mg/kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计合理，无需进行调节。" : "周菜单设计较合理，建议多选择富含维生素C的食物，经过膳食调节或者选择膳食补充剂，以改善营养的目的。";
                        break;
                    }
                case "维生素B1/能量(mg/kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计合理，无需进行调节。" : "周菜单设计较合理，建议多选择富含维生素B1的食物，经过膳食调节或者选择膳食补充剂，以改善营养的目的。";
                        break;
                    }
                case "维生素B2/能量(mg/kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计合理，无需进行调节。" : "周菜单设计较合理，维生素B2略微不足，建议多选择富含维生素B2的食物，经过膳食调节或者选择膳食补充剂，以改善营养的目的。";
                        break;
                    }
                case "烟酸/能量(mgNE/kcal)":
                    {
                        Mark = cyr > 0 ? "周菜单设计合理，无需进行调节。" : "周菜单设计较合理，烟酸略微不足，建议多选择富含烟酸的食物，经过膳食调节或者选择膳食补充剂，以改善营养的目的。";
                        break;
                    }
            }
            jkfx_model1.Mark = Mark;
        }

        /// <summary>
        /// Each call builds a new array, so a caller may change the result without affecting later
        /// calls.
        /// </summary>
        public static string[] GetOtherZwxFood_SwFlArray()
        {
            return new string[] { "油脂类", "烹调调料类", "添加了蛋白质的含能量食物", "添加了B族维生素的饼干和有营养特色的主食", "添加了膳食纤维的含能量食物", "添加了维生素AD的含能量食物", "添加了钙的含能量食物" };
        }

        public static string[] GetDwxFood_SwFlArray()
        {
            return new string[] { "瘦猪肉类", "猪肝", "鸡蛋及鸡蛋类", "棉籽油", "花生油", "胡椒粉（白）" };
        }

        public static string[] GetDanbz_Xg_flNameArray()
        {
            return new string[] { "畜禽肉类及制品", "蛋类及制品", "干豆类及制品", "坚果、种子类", "蔬菜制品" };
        }
        /// <summary>
        /// Returns the same fixed string literal on every call.
        /// </summary>
        public static string GetFid_Other()
        {
            return "SGU0O4qbDNZMbx/NQij5Oa9fTLCAtsC8";
        }
    }
}
