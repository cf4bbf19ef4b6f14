/*
 * Models an eight-component gas mixture. It holds the volume fractions in X, in a component order
 * shared by every per-component array. On construction and after each LoadMixture,
 * CalculateParams_0C precomputes per-component weights, their sums and the density. GetViscosity
 * and GetThermalConductivity then average per-component temperature power laws using those cached
 * weights, so they reflect the last loaded composition. Both GetMixture overloads hand out copies,
 * so callers cannot change X.
 */
using System;
using System.Windows.Forms;


namespace SPUDBClient {
  // TFG mixture
  [Serializable()]
  public class GasMixtureTFG {      
    /// <summary>
    /// NG sets the length of every per-component array. Index i means the same component in X,
    /// Names, M, P, Fo, Co, CL and Lo.
    /// </summary>
    private static int NG = 8;
    /// <summary>
    /// The default fractions sum to 1 and are used as they stand, without the normalization
    /// LoadMixture applies.
    /// </summary>
    private double[] X = { 0.9552, 0.0192, 0.0054, 0.00157, 0.000191, 0.01686, 0.00152, 0.000059 };

    // Сумма (P[i] * X[i] / Sqrt(M[i]))
    private double[] P_m_X_div_SqrtM = new double[NG];
    /// <summary>
    /// NaN only until CalculateParams_0C runs; the constructor runs it, so callers never see NaN
    /// here.
    /// </summary>
    private double Sum_P_m_X_div_SqrtM = Double.NaN;

    // Сумма (P[i] * X[i] / (M[i] * M[i]))
    private double[] P_m_X_div_MM = new double[NG];
    private double Sum_P_m_X_div_MM = Double.NaN;     

    private static double TK0 = 273.15; // абсолютная температура 0С
    private static string[] Names = { // Человеческие названия элементов смеси
       "Метан", 
       "Этан", 
       "Пропан",
       "Бутан",
       "Пентан",
       "Азот",
       "Угл. газ",
       "Кислород"
    };
    private static double[] M = { // M - молекулярная масса
       16.042,
       30.068,
       44.094,
       58.12,
       72.151,
       28.016,
       44.011,
       32.0
    };
    private static double[] P = { // плотность кг/м3
       0.7166,
       1.356,
       2.01,
       2.69,
       3.457,
       1.2503,
       1.977,
       1.429
    };
    private static double [] Fo = { // Динамическая вязкость
       10.312E-6, 
       12.23E-6,
       7.5E-6,
       6.9E-6, 
       6.38E-6,
       16.65E-6,
       13.67E-6,
       19.1E-6
    };

    private static double[] Co = { // Показатели степени в формуле динамической вязкости
       0.8463,
       0.84,
       0.91,
       1.07,
       0.99,
       0.78,
       0.96,
       0.83
    };

    private static double[] CL = { // Показатели степени в формуле теплопроводности
       1.18,
       1.638,
       1.926,
       2.02,
       2.01,
       0.81,
       1.36,
       0.875
    };

    private static double[] Lo = { // Эталонные значения теплопроводности
       0.0306,
       0.0186,
       0.015,
       0.0132,
       0.0121,
       0.0238,
       0.0146,
       0.0245
    };

    private double density_0C = Double.NaN;

    // Компонентный состав
    public double Metan { get { return X[0]; } }
    public double Etan { get { return X[1]; } }    
    public double Propan { get { return X[2]; } }
    public double Butan { get { return X[3]; } }
    public double Pentan { get { return X[4]; } }
    public double Nitrogen { get { return X[5]; } }
    public double CarbonDioxide { get { return X[6]; } }
    public double Oxigen { get { return X[7]; } }

    // Вычисляются коэффициенты, не зависящие непосредственно от ЧЭ
    private void CalculateParams_0C() {
      // The totals are reset because this method runs again after every LoadMixture; without the
      // reset the sums would keep accumulating.
      density_0C = 0.0;
      Sum_P_m_X_div_SqrtM = 0.0;
      Sum_P_m_X_div_MM = 0.0;
      double v;
      double m;
      for (int i = 0; i < NG; i++) {
        v = X[i] * P[i];
        density_0C += v;

        // Conductivity weight X*P/M². It must be taken before the next step overwrites v.
        m = v / (M[i] * M[i]);
        P_m_X_div_MM[i] = m;
        Sum_P_m_X_div_MM += m;

        // Viscosity weight: v still holds X*P here, divided by the square root of M.
        v = v / Math.Sqrt(M[i]);
        P_m_X_div_SqrtM[i] = v;
        Sum_P_m_X_div_SqrtM += v;
      }
      density_0C *= 0.93178;
    }

    public GasMixtureTFG() {
      CalculateParams_0C();
    }

    // Плотность в нормальных условиях
    public double Density_0C { get { return density_0C; } }

    // Изменить состав (массив концентраций объемных долей газов: [0,1,2,3,4,5,6,7])
    public void LoadMixture(double[] newX) {
      if (newX.Length != NG) {
        throw new ArgumentException(String.Format("Неверная длина массива. Принято {0}, а ожидается {1}", newX.Length, NG));
      }
      double s = 0.0;
      bool ok = true;
      // The loop stops at the first negative value, so s may be partial, but the exception below
      // follows anyway.
      for (int i = 0; (ok && (i < NG)); i++) {
        s += newX[i];
        if (newX[i] < 0.0) {
          ok = false;
        }
      }
      // s <= 0 catches an all-zero array as well as negative totals.
      if ((s <= 0) || (!ok)) {
        throw new ArgumentException("Неподходящие данные (сумма = 0 или одно из значений меньше нуля)");
      }
      for (int i = 0; i < NG; i++) {
        // Normalizes to a sum of 1: for example {2,0,0,0,0,0,0,2} gives s = 4, so methane and
        // oxygen become 0.5 each.
        X[i] = newX[i] / s;
      }
      // The weights and density are recomputed so the later getters match the new composition.
      CalculateParams_0C();
    }

    // Получить состав (массив концентраций объемных долей газов + названия компонентов)
    public void GetMixture(out double[] curX, out string[] names) {
      curX = new double[NG];
      names = new string[NG];
      Array.Copy(X, curX, NG);
      Array.Copy(Names, names, NG);
    }

    // получить состав - только массив X.
    public void GetMixture(out double[] curX) {
      curX = new double[NG];
      Array.Copy(X, curX, NG);
    }

    // получить Вязкость
    public double GetViscosity(double TK) {
      double v = 0.0;
      for (int i = 0; i < NG; i++) {
        // At TK = 273.15 the ratio is 1, so the result is the weighted mean of Fo. For pure
        // methane it is 10.312E-6.
        v += Fo[i] * Math.Pow(TK / TK0, Co[i]) * P_m_X_div_SqrtM[i];
      }
      v /= Sum_P_m_X_div_SqrtM;
      return v;
    }

    // получить Теплопроводность
    public double GetThermalConductivity(double TK) {
      double v = 0.0;
      for (int i = 0; i < NG; i++) {
        // Same scheme with Lo, CL and the 1/M² weights; pure methane at 273.15 returns 0.0306.
        v += Lo[i] * Math.Pow(TK / TK0, CL[i]) * P_m_X_div_MM[i];
      }
      v /= Sum_P_m_X_div_MM;
      return v;
    }
  }
}
