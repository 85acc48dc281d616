/*
 * Stores a non-negative integer too large for one ulong as a list of base-1000 digits, and changes
 * it in place by addition, multiplication and subtraction, with comparison and short display text.
 * Each arithmetic method first combines digits, then runs a carry pass that keeps every digit in
 * 0–999 by moving DataList[i] / 1000 into the next digit. Any carry left past the top digit goes
 * to Rest_Add, which appends new digits. Compare and Sub order numbers by digit count first, so
 * they rely on the top digit being nonzero; Sub trims top zeros to keep that, and an empty list
 * means zero.
 */
using System.Collections.Generic;

public class BigData
{
    // 1000단위로 잘라서 더해주는 방식 쓸거임
    private List<ulong> DataList = new List<ulong>();

    public BigData()
    {
        DataList.Capacity = 52;
    }

    //모든값 정리
    public void Clear()
    {
        DataList.Clear();
    }

    //초기셋팅
    public void Init(List<ulong> _DataList)
    {
        // Keeps the caller's list object itself, so later changes made through either reference
        // show up in both.
        DataList = _DataList;
    }

    //리스트 반환
    public List<ulong> GetData()
    {
        // Returns the live list, not a copy, so editing it changes this value.
        return DataList;
    }

    //현재 리스트에 _Add의 리스트를 더해줌함수
    public void Add(List<ulong> _Add)
    {
        // Works low to high, folding the carry from digit i-1 into digit i before adding _Add[i],
        // and appending digits this list lacks. Example: [999, 1] (1999) plus [2] makes digit 0
        // equal 1001, stored as 1 with carry 1; the tail loop then raises digit 1 to 2, giving [1,
        // 2] = 2001.
        uint iRest = 0;

        for (int i = 0; i < _Add.Count; i++)
        {
            if(iRest != 0)
            {
                // 만일 지금 + 인 값이 현재 리스트 수보다 작다면
                // 리스트의 값에 iRest값을 더해주고 iRest 값을 0으로 초기화 시켜준다.
                // 만약 값이 리스트 수보다 크다면? 리스트 새롭게 만들고 값더해줘야함
                if(i < DataList.Count)
                {
                    DataList[i] += iRest;
                }
                else
                {
                    DataList.Add(iRest);
                }
                iRest = 0;
            }

            if (i < DataList.Count)
            {
                DataList[i] += _Add[i];
            }
            else
            {
                DataList.Add(_Add[i]);
            }

            iRest = (uint)(DataList[i] / 1000);
            DataList[i] = DataList[i] % 1000;
        }

        // 만일 남은값이 있으면 리스트에 남아 있는 값 한번 돌려줘서 뒷부분 0으로 초기화해줄 필요 있음
        if (iRest != 0 && _Add.Count < DataList.Count)
        {
            // The carry stops at the first digit that stays under 1000, and higher digits are left
            // untouched.
            for (int i = _Add.Count; i < DataList.Count; i++)
            {
                if (iRest == 0)
                    break;

                DataList[i] += iRest;

                iRest = (uint)(DataList[i] / 1000);
                DataList[i] = DataList[i] % 1000;
            }
        }

        // 여기까지 봤는데도 남은 값이 있으면 새로운 자리 생성해야햠
        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    /// <summary>
    /// Adds _iAdd times 1000^_iUnit. A short list is padded with zero digits up to _iUnit. Example:
    /// on an empty list, Add(1500, 2) gives [0, 0, 1500], then [0, 0, 500] with carry 1, which
    /// Rest_Add appends: [0, 0, 500, 1] = 1,500,000,000.
    /// </summary>
    public void Add(uint _iAdd, int _iUnit)
    {
        uint iRest = 0;

        if (DataList.Count > _iUnit)
        {
            DataList[_iUnit] += _iAdd;

            iRest = (uint)(DataList[_iUnit] / 1000);
            DataList[_iUnit] = DataList[_iUnit] % 1000;

            for (int i = _iUnit+1; i < DataList.Count; i++)
            {
                if (iRest == 0)
                    break;

                DataList[i] += iRest;

                iRest = (uint)(DataList[i] / 1000);
                DataList[i] = DataList[i] % 1000;
            }
        }
        else
        {
            for (int i = DataList.Count; i < _iUnit+1; i++)
            {
                if(i == _iUnit)
                {
                    DataList.Add(_iAdd);
                }
                else
                {
                    DataList.Add(0);
                }
            }

            iRest = (uint)(DataList[_iUnit] / 1000);
            DataList[_iUnit] = DataList[_iUnit] % 1000;
        }

        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    /// <summary>
    /// Adds to the lowest digit. Because _iAdd may be far above 999, the carry taken from digit 0
    /// can itself exceed 999; it is spread upward and past the top by Rest_Add.
    /// </summary>
    public void Add(ulong _iAdd)
    {
        ulong iRest = 0;

        if (DataList.Count > 0)
        {
            DataList[0] += _iAdd;
        }
        else
        {
            DataList.Add(_iAdd);
        }

        iRest = DataList[0] / 1000;
        DataList[0] = DataList[0] % 1000;

        if (iRest != 0 && 1 < DataList.Count)
        {
            for (int i = 1; i < DataList.Count; i++)
            {
                if (iRest == 0)
                    break;

                DataList[i] += iRest;

                iRest = DataList[i] / 1000;
                DataList[i] = DataList[i] % 1000;
            }
        }

        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    /// <summary>
    /// Accumulates _Add times _iMul into this value (this += _Add * _iMul) rather than multiplying
    /// the two numbers. Products go in unreduced, then one carry pass normalizes them. Example:
    /// [500] with _Add [300] and _iMul 3 gives 1400, stored as [400, 1].
    /// </summary>
    public void Mul(List<ulong> _Add, ulong _iMul)
    {
        for (int i = 0; i < _Add.Count; i++)
        {
            if (i < DataList.Count)
            {
                DataList[i] += _Add[i] * _iMul;
            }
            else
            {
                DataList.Add(_Add[i] * _iMul);
            }
        }

        ulong iRest = 0;

        for (int i = 0; i < _Add.Count; i++)
        {
            if (iRest != 0)
            {
                if (i < DataList.Count)
                {
                    DataList[i] += iRest;
                }
                else
                {
                    DataList.Add(iRest);
                }
                iRest = 0;
            }

            iRest = DataList[i] / 1000;
            DataList[i] = DataList[i] % 1000;
        }

        if (iRest != 0 && _Add.Count < DataList.Count)
        {
            for (int i = _Add.Count; i < DataList.Count; i++)
            {
                if (iRest == 0)
                    break;

                DataList[i] += iRest;

                iRest = DataList[i] / 1000;
                DataList[i] = DataList[i] % 1000;
            }
        }

        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    /// <summary>
    /// Multiplies every digit, then carries from low to high; e.g. [500, 2] (2500) times 3 gives
    /// [1500, 6], then [500, 7] = 7500.
    /// </summary>
    public void Mul(uint _iMul)
    {
        for (int i = 0; i < DataList.Count; i++)
        {
            DataList[i] *= _iMul;
        }

        ulong iRest = 0;

        for (int i = 0; i < DataList.Count; i++)
        {
            if (iRest != 0)
            {
                DataList[i] += iRest;
                iRest = 0;
            }

            iRest = DataList[i] / 1000;
            DataList[i] = DataList[i] % 1000;
        }

        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    /// <summary>
    /// Each digit's product is truncated, and the cut-off fraction times 1000 is added to the next
    /// lower digit; the fraction of digit 0 is lost. Example: [0, 3] (3000) times 1.5 makes digit 1
    /// equal 4.5, kept as 4, with 500 moved down, giving [500, 4] = 4500.
    /// </summary>
    public void Mul(float _fMul)
    {
        float fRest = 0;
        ulong iRest = 0;

        // With more than iLimit digits, only the top iLimit digits are scaled. Lower digits keep
        // their values, except the one just below the range, which receives the lowest scaled
        // digit's fraction.
        int iLimit = 4;

        // 여기에서 특정 숫자까지만 지수 구하도록

        if (iLimit < DataList.Count)
        {
            for (int i = DataList.Count - iLimit; i < DataList.Count; i++)
            {
                fRest = DataList[i] * _fMul;
                DataList[i] = (ulong)fRest;

                fRest = fRest - DataList[i];

                // _fMul이 소수점 첫 자리까지만 곱해주도록 만들어짐
                if (i != 0)
                {
                    fRest *= 1000;
                    DataList[i-1] += (ulong)fRest;
                    fRest = 0;
                }
            }

            for (int i = DataList.Count - iLimit; i < DataList.Count; i++)
            {
                if (iRest != 0)
                {
                    DataList[i] += iRest;
                    iRest = 0;
                }

                iRest = DataList[i] / 1000;
                DataList[i] = DataList[i] % 1000;
            }
        }
        else
        {
            for (int i = 0; i < DataList.Count; i++)
            {
                fRest = DataList[i] * _fMul;
                DataList[i] = (ulong)fRest;

                fRest = fRest - DataList[i];

                // _fMul이 소수점 첫 자리까지만 곱해주도록 만들어짐
                if (i != 0)
                {
                    fRest *= 1000;
                    DataList[i - 1] += (ulong)fRest;
                    fRest = 0;
                }
            }

            for (int i = 0; i < DataList.Count; i++)
            {
                if (iRest != 0)
                {
                    DataList[i] += iRest;
                    iRest = 0;
                }

                iRest = DataList[i] / 1000;
                DataList[i] = DataList[i] % 1000;
            }
        }


        // The digit just below the scaled range may hold a received fraction that has not been
        // carried yet, so the last pass starts there. The start is taken before Rest_Add can
        // lengthen the list.
        int iRestStart = DataList.Count - iLimit - 1;

        if (iRestStart < 0)
            iRestStart = 0;

        if (iRest != 0)
        {
            Rest_Add(iRest);
            iRest = 0;
        }


        for (int i = iRestStart; i < DataList.Count; i++)
        {
            if (iRest != 0)
            {
                DataList[i] += iRest;
                iRest = 0;
            }

            iRest = DataList[i] / 1000;
            DataList[i] = DataList[i] % 1000;
        }

        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    /// <summary>
    /// Appends _iAdd as new top digits, lowest first, recursing on the quotient; e.g. 12345 appends
    /// 345 and then 12.
    /// </summary>
    private void Rest_Add(ulong _iAdd)
    {
        ulong iRest = _iAdd / 1000;

        DataList.Add(_iAdd % 1000);

        if (iRest != 0)
        {
            Rest_Add(iRest);
        }
    }

    //뺴기전 체크(큰빅데이터인가?)
    // true면 0보다 크다. false면 0보다 작다.
    public bool Sub(List<ulong> _Sub)
    {
        //아무나 호출하진 않을거니 체크
        if (DataList.Count < _Sub.Count)
        {
            // Returning false leaves the value unchanged. A longer _Sub is always larger, given
            // that neither list has top zero digits.
            return false;
        }

        //리스트 수가 같을때 체크
        if (DataList.Count == _Sub.Count)
        {
            if (ECompareType.Low == Compare(_Sub))
            {
                return false;
            }
        }

        uint iRest = 0;

        // Subtracts from low to high. A borrow turns zero digits above into 999 and takes one from
        // the first nonzero digit, which exists because this value is at least _Sub. Example: [0,
        // 0, 1] minus [1] sets digits 1 and 2 to 999 and 0 and digit 0 to 999; trimming leaves
        // [999, 999] = 999999.
        for (int i = 0; i < _Sub.Count; i++)
        {
            if (DataList[i] < _Sub[i])
            {
                // 윗자리가 0이면 999로 채우며 0이 아닌 자리에서 빌려온다
                int j = i + 1;
                while (0 == DataList[j])
                    DataList[j++] = 999;
                DataList[j] -= 1;
                iRest = 1000;
            }

            if (DataList[i] + iRest < _Sub[i])
            {
                // _Sub가 더 클시 여기로 옴
                DataList[i] = 0;
            }
            else
            {
                DataList[i] = DataList[i] + iRest - _Sub[i];
            }

            iRest = 0;
        }

        // Trimming keeps the no-top-zero rule that Compare needs. Equal operands end as an empty
        // list, which IsZero treats as zero.
        while (0 < DataList.Count && DataList[DataList.Count - 1] <= 0)
        {
            DataList.RemoveAt(DataList.Count - 1);
        }

        return true;
    }

    // 갖고있는 데이터와 비교하기
    public ECompareType Compare(List<ulong> _Compare)
    {
        if (_Compare[_Compare.Count - 1] < 0)
        {
            return ECompareType.Error;
        }

        //갖고 있는 수가 비교하는 수보다 작다
        if (DataList.Count < _Compare.Count)
        {
            return ECompareType.Low;
        }
        //갖고 있는 수가 비교하는 수보다 크다
        else if (DataList.Count > _Compare.Count)
        {
            return ECompareType.High;
        }
        else
        {
            //만일 다음에서 틀린게 없이 그대로 빠져나간다면 마지막 리턴에 의하여 동일로 빠져나간다.
            //만일 틀린데가 있으면 바로바로 대,소로 리턴된다.
            for (int i = _Compare.Count - 1; i >= 0; i--)
            {
                if (DataList[i] < _Compare[i])
                {
                    return ECompareType.Low;
                }
                else if (DataList[i] > _Compare[i])
                {
                    return ECompareType.High;
                }
            }

            //같을때
            return ECompareType.Equal;
        }
    }

    // 갖고있는 데이터 가공하기
    public string GetValString()
    {
        // Shows the top digit, a dot, and the next digit times 0.1 truncated and padded to two
        // places, then the EBigDataType whose number is Count - 1. Example: [250, 345, 12] gives
        // "12.34" followed by (EBigDataType)2; lower digits are not shown.
        if (DataList.Count > 1)
        {
            return string.Format("{0}.{1:d2}{2}"
                , DataList[DataList.Count - 1]
                , (int)(DataList[DataList.Count - 2] * 0.1f)
                , (EBigDataType)(DataList.Count - 1));
        }
        else if (DataList.Count > 0)
        {
            return string.Format("{0}{1}"
                , DataList[0]
                , EBigDataType.A);
        }
        else
        {
            return "0";
        }
    }

    public bool IsZero()
    {
        // Zero is the empty list, which is the state left by Clear or by an exact Sub.
        return DataList.Count == 0;
    }
}
