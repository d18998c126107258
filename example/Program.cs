/*
 * Runs the library end to end: it adds a category, reads its id back by name, adds two foods under
 * that id with one shared timestamp, then fetches a food by name and by id and lists them all.
 */
using System;
using CylaTra;
using MelmeliaModel;
using SolsaBex;

// Adds a food category and two foods to data/data.mdb, then prints what the database gives back.
class Program
{
    static void Main()
    {
        ShiwuClassService.AddShiwuClass(new ShiwuClass { Name = "谷类", BieName = "主食", Image = "", IsSys = 2, Sort = 1, Type = 0 });
        int classId = ShiwuClassService.GetShiwuClassIdByName("谷类");
        Console.WriteLine("分类 {0}: {1}", classId, ShiwuClassService.GetShiwuClassById(classId).Name);

        string now = ComHelper.GetNewDate5();
        foreach (string name in new[] { "小米粥", "北京烤鸭" })
        {
            FoodService.AddFood(new Food { Name = name, Shoupin = ComHelper.GetShoupin(name), Fid = classId.ToString(), Sid = "0", Weight = "100", AddTime = now });
        }

        // GetFoodIdByFoodName is bracketed by OpenCon and CloseCon, unlike the other service calls
        // here, and the connection is closed again before GetFoodById runs.
        DBHelper.OpenCon();
        int id = FoodService.GetFoodIdByFoodName("北京烤鸭");
        DBHelper.CloseCon();
        Food duck = FoodService.GetFoodById(id);
        Console.WriteLine("食物 {0}: {1} ({2}), {3}g", duck.Id, duck.Name, duck.Shoupin, duck.Weight);

        Console.WriteLine("全部食物:");
        foreach (Food food in FoodService.GetAllFoods())
        {
            Console.WriteLine("  {0} {1} 分类{2} {3}", food.Id, food.Name, food.Fid, food.AddTime);
        }
    }
}
