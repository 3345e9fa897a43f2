/*
 * Smooths a float toward target values at a frame-rate-independent speed, with separate rise and
 * fall rates.
 */
using UnityEngine;

public class FilteredFloat
{
    float _RaiseStepFactor;
    float _LowerStepFactor;
    float _CurrentValue;

    public float CurrentValue
    {
        get
        {
            return _CurrentValue;
        }

        set
        {
            _CurrentValue = value;
        }
    }

    public FilteredFloat(float i_RaiseStepFactor = 0.5f, float i_LowerStepFactor = 0.5f)
    {
        _CurrentValue = 0.0f;
        _RaiseStepFactor = i_RaiseStepFactor;
        _LowerStepFactor = i_LowerStepFactor;
    }

    public void Reset()
    {
        _CurrentValue = 0.0f;
    }

    public float ToValue(float i_NewValue, float i_FrameTime)
    {
        // The fall factor applies only when the target is below the current value; equal or higher
        // targets use the rise factor.
        float Factor = i_NewValue < _CurrentValue ? _LowerStepFactor : _RaiseStepFactor;
        // A factor works as a half-life in seconds: with factor 0.5 and a 0.5 s frame, Step is 1 -
        // 0.5 = 0.5, so moving from 0 toward 1 gives 0.5. A factor of zero or less jumps straight
        // to the target.
        float Step = Factor <= 0 ? 1 : 1 - Mathf.Pow(0.5f, i_FrameTime / Factor);
        _CurrentValue += (i_NewValue - _CurrentValue) * Step;
        return _CurrentValue;
    }
}
