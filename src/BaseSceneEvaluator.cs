/*
 * Evaluates story conditions for one location. Each location has a subclass that overrides
 * EvaluateExpression, and the helper methods give it integer answers from AdventureManager about
 * variables and inventory, 1 for true and 0 for false. The static CreateEvaluator maps a Location
 * to its subclass, and for a location without one it logs a warning and returns null.
 */
using UnityEngine;

public class Evaluators {
    public static BaseSceneEvaluator CreateEvaluator(int location) {
        return BaseSceneEvaluator.CreateEvaluator((Location)location);
    }
}

public class BaseSceneEvaluator {
    public AdventureManager managerScript;

    public BaseSceneEvaluator() {
        // The manager singleton is captured once, at construction, so it must exist before an
        // evaluator is created.
        this.managerScript = AdventureManager.Instance;
    }

    public int __getVar(int variableId) {
        return this.managerScript.GetVariable(variableId);
    }

    public int __inInventory(int itemId) {
        return this.managerScript.HasUIItem(itemId) ? 1 : 0;
    }

    public int __invItemCount(int itemId) {
        // Returns the manager's count of the item, 0 when it is not held (the manager gives -1).
        return Mathf.Max(0, this.managerScript.GetUIItemCount(itemId));
    }

    public int __callItem(int itemId, int evalType, int intParam = 0, string stringParam = null) {
        BaseAdventureItem item = AdventureScene.Instance.GetAdventureItem(itemId);
        return item.CustomEvaluate(evalType, intParam, stringParam);
    }

    public virtual int EvaluateExpression(int expressionID) {
        // The base result for any expression id is 0; subclasses supply the real expressions.
        return 0;
    }

    public static BaseSceneEvaluator CreateEvaluator(Location location) {
        switch (location) {
            case Location.Poczatek:
                return new PoczatekEvaluator();
            case Location.Czajnik:
                return new CzajnikEvaluator();
            case Location.Labirynt:
                return new LabiryntEvaluator();
            case Location.Kuchnia:
                return new KuchniaEvaluator();
            case Location.Lazienka:
                return new LazienkaEvaluator();
            case Location.Biblioteka:
                return new BibliotekaEvaluator();
            case Location.Bawialnia:
                return new BawialniaEvaluator();
            case Location.Zegar:
                return new ZegarEvaluator();
            case Location.Rasputin:
                return new RasputinEvaluator();
            case Location.Ogrod:
                return new OgrodEvaluator();
            case Location.Wulkan:
                return new WulkanEvaluator();
            case Location.Wyspa:
                return new WyspaEvaluator();
            case Location.Wieliczka:
                return new WieliczkaEvaluator();
            case Location.Budowa:
                return new BudowaEvaluator();
            case Location.Termity:
                return new TermityEvaluator();
            case Location.Slimaki:
                return new SlimakiEvaluator();
            case Location.Stalagnat:
                return new StalagnatEvaluator();
            case Location.Rury:
                return new RuryEvaluator();
            case Location.Wieza:
                return new WiezaEvaluator();
            case Location.Final:
                return new FinalEvaluator();
            case Location.Samolot:
                return new SamolotEvaluator();
        }

        // Reached for any Location not listed above, so callers must handle the null.
        UnityEngine.Debug.LogWarning(string.Format("No evalutor class for location \"{0}\"", location));
        return null;
    }
}
